/*
 * An agent with a fixed-length array of directions, a grid position, and a grade scored from its
 * distance to a goal.
 */
using System;
using System.Windows;

namespace Learning
{
    public class Role
    {
        /// <summary>
        /// Handed out by reference, so CrossOver and Mutate change this array in place.
        /// </summary>
        private Direction[] _directions;
        /// <summary>
        /// 指令集
        /// </summary>
        public Direction[] Directions { get { return _directions; } set { _directions = value; } }
        /// <summary>
        /// 变异
        /// </summary>
        public void Mutate()
        {
            for (int i = 0; i < Directions.Length; i++)
            {
                // Each gene is replaced on its own with probability Global.MutateNumber; the new
                // direction may equal the old one.
                if (Global.random.NextDouble() < Global.MutateNumber)
                {
                    Directions[i] = Global.GetARandomDirection();
                }
            }
        }
        private double _grade;
        /// <summary>
        /// 表现指数
        /// </summary>
        public double Grade { get { return _grade; } set { _grade = value; } }

        /// <summary>
        /// 给角色得分
        /// </summary>
        public double GetGrade(int endX, int endY)
        {
            //P1P2距离加1的倒数，成为最后的得分。P1为终点，P2为角色停留点

            Grade = 1 / (GetDistance(new Point(endX, endY), new Point(X,Y))+1);
            return Grade;
        }
        public static double GetDistance(Point p1, Point p2)
        {
            return Math.Sqrt(Math.Pow(p2.X - p1.X, 2) + Math.Pow(p2.Y - p1.Y, 2));
        }

        private int _X;
        /// <summary>
        /// 角色所在X域
        /// </summary>
        public int X { get { return _X; } set { _X = value; } }
        private int _Y;
        /// <summary>
        /// 角色所在Y域
        /// </summary>
        public int Y { get { return _Y; } set { _Y = value; } }
    }
}
