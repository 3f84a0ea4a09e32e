/*
 * Tests the movement, grading, roulette choice, crossover and mutation rules through one shared
 * map instance. Global.random and Global.MutateNumber are process-wide, so any test that changes
 * them restores the old value in a finally block. Seeded generators make each random draw
 * repeatable, so the expected cut points and picks can be checked.
 */
using System;
using System.Linq;
using Xunit;

namespace Learning.Tests
{
    /// <summary>
    /// The rules MainPage.yichuan joins: moves on the map, grades, roulette, crossover and mutation.
    /// One class, since they share Global.random, Global.MutateNumber and MapManager.Map.
    /// </summary>
    public class EvolutionTests
    {
        // The map is built once, with the cell 9/9 marked as yichuan marks it; the moves go through
        // a later instance, as when 开始 runs yichuan again.
        static readonly MapManager mapmanager = CreateMap();

        static MapManager CreateMap()
        {
            // Clearing the shared map first means the first constructor starts from no map. The
            // second instance is then built while the marked map already exists.
            MapManager.Map = null;
            new MapManager();
            MapManager.Map[0, 9, 9] = -1;
            return new MapManager();
        }

        static void WithSeed(int seed, Action action)
        {
            // The seeded generator replaces the shared one only for the length of the action. The
            // finally block puts the old generator back even when an assertion throws, so later
            // tests never draw from this seed.
            Random saved = Global.random;
            Global.random = new Random(seed);
            try
            {
                action();
            }
            finally
            {
                Global.random = saved;
            }
        }

        static bool AllDefined(Direction[] directions)
        {
            // Enum.IsDefined rejects any integer cast to Direction that has no named member, such
            // as a value drawn past the end of the enum.
            return directions.All(d => Enum.IsDefined(typeof(Direction), d));
        }

        [Theory]
        [InlineData(Direction.N, 7, 8)]
        [InlineData(Direction.S, 7, 6)]
        [InlineData(Direction.E, 8, 7)]
        [InlineData(Direction.W, 6, 7)]
        public void TryMove_IntoFreeCell_MovesOneStep(Direction direction, int x, int y)
        {
            Role role = RoleManager.GetRandomRole(7, 7);

            // Starting from (7,7), N and S change only Y and E and W change only X, so N must end
            // at (7,8) and W at (6,7).
            Assert.True(mapmanager.TryMove(ref role, direction));
            Assert.Equal(x, role.X);
            Assert.Equal(y, role.Y);
        }

        [Theory]
        [InlineData(3, 1, Direction.N)] // into the obstacle block (2 to 5 on both axes)
        [InlineData(3, 6, Direction.S)]
        [InlineData(1, 3, Direction.E)]
        [InlineData(6, 3, Direction.W)]
        [InlineData(4, 0, Direction.S)] // off the grid's edge
        [InlineData(0, 4, Direction.W)]
        public void TryMove_IntoObstacleOrOffGrid_ReturnsFalseAndStays(int x, int y, Direction direction)
        {
            Role role = RoleManager.GetRandomRole(x, y);

            // A refused move must leave the role's coordinates exactly where they started.
            Assert.False(mapmanager.TryMove(ref role, direction));
            Assert.Equal(x, role.X);
            Assert.Equal(y, role.Y);
        }

        [Fact]
        public void GetGrade_IsOneOnTargetAndOneOverDistancePlusOneElsewhere()
        {
            Role onTarget = RoleManager.GetRandomRole(0, 0);
            Role away = RoleManager.GetRandomRole(3, 4);

            Assert.Equal(1.0, onTarget.GetGrade(Global.ENDX, Global.ENDY));
            // The role at (0,0) scores 1, so the target is the origin. From (3,4) the
            // straight-line distance is 5, which gives 1/(5+1) = 1/6.
            Assert.Equal(1.0 / 6, away.GetGrade(Global.ENDX, Global.ENDY));
            // GetGrade also stores its result in Grade, which the roulette later reads.
            Assert.Equal(1.0 / 6, away.Grade);
        }

        [Fact]
        public void GetRole_PicksTheAgentHoldingAllGrade_AndNullFromEmptyList()
        {
            RoleManager roleManager = new RoleManager();
            Role best = RoleManager.GetRandomRole(0, 0);
            roleManager.RoleList.Add(RoleManager.GetRandomRole(9, 9));
            roleManager.RoleList.Add(best);
            roleManager.RoleList.Add(RoleManager.GetRandomRole(9, 9));
            // Zeroing every grade and then grading only the role at the target leaves that role
            // holding the whole grade sum. Every roulette draw must therefore land on it.
            roleManager.RoleList.ForEach(a => a.Grade = 0);
            best.GetGrade(Global.ENDX, Global.ENDY);

            WithSeed(1, () =>
            {
                for (int i = 0; i < 50; i++)
                {
                    Assert.Same(best, roleManager.GetRole());
                }
            });
            // A manager whose list is empty has nothing to pick, so GetRole returns null.
            Assert.Null(new RoleManager().GetRole());
        }

        [Fact]
        public void CrossOver_SwapsMovesFromTheCutPointToTheEnd()
        {
            RoleManager roleManager = new RoleManager();
            Role dad = RoleManager.GetRandomRole(9, 9);
            Role mom = RoleManager.GetRandomRole(9, 9);
            dad.Directions = Enumerable.Repeat(Direction.N, 20).ToArray();
            mom.Directions = Enumerable.Repeat(Direction.S, 20).ToArray();

            WithSeed(7, () => roleManager.CrossOver(ref dad, ref mom));

            // The cut is the first draw of the seeded Random, between 0 and 19.
            int cut = new Random(7).Next(0, 20);
            // Each parent keeps its own moves before the cut and takes the other's from the cut
            // onward. For example, a cut of 12 leaves dad N at indices 0–11 and S at indices
            // 12–19.
            for (int i = 0; i < 20; i++)
            {
                Assert.Equal(i < cut ? Direction.N : Direction.S, dad.Directions[i]);
                Assert.Equal(i < cut ? Direction.S : Direction.N, mom.Directions[i]);
            }
        }

        [Fact]
        public void Mutate_ChangesNoGeneAtZero_AndDrawsDefinedGenesAtOne()
        {
            double saved = Global.MutateNumber;
            try
            {
                Role role = RoleManager.GetRandomRole(9, 9);
                role.Directions = Enumerable.Repeat(Direction.N, 20).ToArray();

                // At a rate of 0 no gene may change.
                Global.MutateNumber = 0;
                role.Mutate();
                Assert.All(role.Directions, d => Assert.Equal(Direction.N, d));

                // At a rate of 1 every gene is redrawn. With seed 3, at least one gene must come
                // out other than N, and all must be defined.
                Global.MutateNumber = 1;
                WithSeed(3, () => role.Mutate());
                Assert.Contains(role.Directions, d => d != Direction.N);
                Assert.True(AllDefined(role.Directions));
            }
            finally
            {
                Global.MutateNumber = saved;
            }
        }

        [Fact]
        public void GetRandomRole_StandsOnTheStartWithTwentyDefinedMoves()
        {
            Role role = RoleManager.GetRandomRole(9, 9);

            Assert.Equal(9, role.X);
            Assert.Equal(9, role.Y);
            Assert.Equal(20, role.Directions.Length);
            Assert.True(AllDefined(role.Directions));
        }
    }
}
