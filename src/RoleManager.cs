/*
 * Keeps the population and supplies the genetic operators: random creation, selection weighted by
 * grade, and single-point crossover.
 */
using System.Collections.Generic;
using System.Linq;

namespace Learning
{
    /// <summary>
    /// 角色管理
    /// </summary>
    public class RoleManager
    {
        /// <summary>
        /// 角色池
        /// </summary>
        public List<Role> RoleList = new List<Role>();
        /// <summary>
        /// 轮盘赌选择角色
        /// </summary>
        public Role GetRole()
        {
            double count = 0;
            double h, r;
            RoleList.ForEach(a => count += a.Grade);
            h = 0;
            // r falls in [0, total grade). Example with grades 0.5, 0.3, 0.2 and r = 0.6: the
            // running sum reaches 0.5, then 0.8 exceeds r, so the second role is returned.
            r = Global.random.NextDouble() * count;
            foreach (Role item in RoleList)
            {
                h += item.Grade;
                if (h > r)
                {
                    return item;
                }
            }

            // Reached when rounding leaves the sum at or below r; gives null for an empty list.
            return RoleList.LastOrDefault();
        }

        /// <summary>
        /// 交叉
        /// </summary>
        public void CrossOver(ref Role dad, ref Role mom)
        {
            // c lies in 0 to length-1; from c to the end, genes swap between the two arrays, so c
            // = 0 swaps all. With length 20 and c = 15 the last five swap.
            int c = Global.random.Next(0, dad.Directions.Length);
            for (int i = c; i < dad.Directions.Length; i++)
            {
                Direction dadtmp = dad.Directions[i];
                dad.Directions[i] = mom.Directions[i];
                mom.Directions[i] = dadtmp;
            }
        }
        /// <summary>
        /// 取一个随机角色
        /// </summary>
        public static Role GetRandomRole(int X, int Y)
        {
            Role r = new Role() { X = X, Y = Y };
            List<Direction> directions = new List<Direction>();
            for (int i = 0; i < Global.Length; i++)//产生长度指定指令集
            {
                directions.Add(Global.GetARandomDirection());
            }
            r.Directions = directions.ToArray();
            return r;
        }
    }
}
