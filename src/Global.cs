/*
 * Shared settings for the genetic search: one random generator, the mutation rate, the instruction
 * count, and the goal coordinates that Role.GetGrade scores against.
 */
using System;

namespace Learning
{
    public enum Direction
    {
        N = 1,
        S = 2,
        E = 3,
        W = 4,
    }
    public class Global
    {
        public static Random random = new Random();
        /// <summary>
        /// 突变概率
        /// </summary>
        public static double MutateNumber = 0.001;
        /// <summary>
        /// 指令长度
        /// </summary>
        public static int Length = 20;
        public static int ENDX = 0;
        public static int ENDY = 0;
        /// <summary>
        /// 随机取一个方向
        /// </summary>
        public static Direction GetARandomDirection()
        {
            // Next(1, 5) yields 1 to 4, one value for each Direction member.
            return (Direction)random.Next(1, 5);
        }
    }
}
