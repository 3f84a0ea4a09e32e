/*
 * Plain data holder for one move: role id, source and destination cells with map ids, and path
 * coordinates.
 */
using System.Linq;

namespace Learning
{
    //建立Move的实例数据
    public class MoveParamater
    {
        public int RoleId;
        public int FromX;//from
        public int FromY;
        public int FromMapID;
        public int ToX;//to
        public int ToY;
        public int ToMapID;
        public int[] PathX;//寻路路径
        public int[] PathY;
    }
}
