/*
 * Holds one shared 10 by 10 grid in a static array and moves roles across it. The first instance
 * builds the grid, with a 4 by 4 block of 1s at indices 2 to 5; later instances reuse it. TryMove
 * steps a role one cell when the move stays inside the grid and lands on a 0 cell.
 */
namespace Learning
{
    /// <summary>
    /// 地图存储
    /// </summary>
    public class MapManager
    {
        /// <summary>
        /// The first index is a single layer, always 0; cells hold 0 for open and 1 for obstacle,
        /// and MainPage writes -1 for the goal.
        /// </summary>
        public static int[, ,] Map;
        public static int YMax;
        public static int XMax;
        public MapManager()
        {
            // Map, YMax and XMax are static and set only once; any later instance returns early
            // and shares them.
            if (Map != null)
            {
                return;
            }
            Map = new int[1, 10, 10];
            for (int x = 0; x < Map.GetUpperBound(0); x++)
            {
                for (int y = 0; y < Map.GetUpperBound(1); y++)
                {
                    for (int z = 0; z < Map.GetUpperBound(2); z++)
                    {
                        Map[x, y, z] = 0;
                    }
                }
            }
            for (int y = 2; y < 6; y++)
            {
                for (int x = 2; x < 6; x++)
                {

                    // Cells 2 to 5 on both axes become obstacles.
                    Map[0, y, x] = 1;
                }
            }
            // YMax and XMax are 9, the last index on each axis.
            YMax = Map.GetUpperBound(1);
            XMax = Map.GetUpperBound(2);
        }
        public void FindObstacles(object data)
        {
            for (int x = 0; x < Map.GetUpperBound(0); x++)
            {
                for (int y = 0; y < Map.GetUpperBound(1); y++)
                {
                    for (int z = 0; z < Map.GetUpperBound(2); z++)
                    {
                        if (Map[x, y, z] != 0)
                        {

                        }
                    }
                }
            }
        }

        /// <summary>
        /// The lookups index as [0, X, Y]; N adds 1 to Y and E adds 1 to X. Example: a role at
        /// (9,9) sent N tests Y 10 against YMax 9 and stays put; sent S it checks Map[0,9,8], which
        /// is 0, and moves to (9,8). Any nonzero cell, obstacle or -1, blocks the move.
        /// </summary>
        public bool TryMove(ref Role role, Direction direction)
        {
            bool ret = false;
            switch (direction)
            {
                case Direction.N://NorthernWard
                    if (role.Y + 1 <= YMax && Map[0, role.X, role.Y + 1] == 0)
                    {
                        role.Y += 1;

                        ret = true;
                    }
                    break;
                case Direction.S:
                    if (role.Y - 1 >= 0 && Map[0, role.X, role.Y - 1] == 0)
                    {
                        role.Y -= 1;
                        ret = true;
                    }
                    break;
                case Direction.W:
                    if (role.X - 1 >= 0 && Map[0, role.X - 1, role.Y] == 0)
                    {
                        role.X -= 1;
                        ret = true;
                    }
                    break;
                case Direction.E:
                    if (role.X + 1 <= XMax && Map[0, role.X + 1, role.Y] == 0)
                    {
                        role.X += 1;
                        ret = true;
                    }
                    break;
                default:
                    break;
            }

            // True only when the role moved; a blocked move leaves X and Y unchanged.
            return ret;
        }
    }
}
