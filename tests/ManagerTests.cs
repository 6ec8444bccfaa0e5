/*
 * Tests how MotionSystemManager loads, saves, numbers its cards and looks up names. Most tests
 * start from Shipped.Load, and several write small XML files to a temporary path to test Load's
 * edge cases. GlobalVelocityScale is static, so its test restores it to 1 in a finally block,
 * keeping the other tests unaffected.
 */
using System;
using System.IO;
using System.Linq;
using BelnoFen.Motion.Manage;
using BelnoFen.Structs;
using Xunit;

namespace MotionTests
{
    public class ManagerTests
    {
        /// <summary>
        /// Compares every public property through reflection. Any property that does not survive
        /// the save and load shows up as a mismatch.
        /// </summary>
        private static void AssertSameProperties<T>(T expected, T actual)
        {
            foreach (var property in typeof(T).GetProperties())
            {
                Assert.Equal(property.GetValue(expected), property.GetValue(actual));
            }
        }

        [Fact]
        public void LoadOfAMissingFileThrowsAndClearsTheNameLists()
        {
            MotionSystemManager msm = Shipped.Load();
            msm.CreateAxisMap("X");
            msm.CreateIOMap("StartButton", IOType.Input);
            msm.CreateIOMap("Buzzer", IOType.Output);
            // Load must both throw and empty the name lists that CreateAxisMap and CreateIOMap
            // filled.
            Assert.ThrowsAny<Exception>(() => msm.Load("config/missing.xml"));
            Assert.Empty(msm.AxisMapNameList);
            Assert.Empty(msm.InPutMapNameList);
            Assert.Empty(msm.OutPutMapNameList);
        }

        [Fact]
        public void SaveThenLoadKeepsCardsAxesAndIoMaps()
        {
            MotionSystemManager msm = Shipped.Load();
            // GetAxisMap(0, 2) is card 0, axis 2. Moving HomeOffset, HomeMode and JogScale away
            // from their shipped values makes the round trip check fields that might otherwise
            // match by default.
            AxisParams z = msm.GetAxisMap(0, 2);
            z.HomeOffset = 1.25;
            z.HomeMode = 2;
            z.JogScale = 0.4;
            string file = System.IO.Path.GetTempFileName();
            msm.Save(file);
            MotionSystemManager back = new MotionSystemManager();
            back.Load(file);
            File.Delete(file);
            // Card maps are compared by key set and by card 0's properties. Axis and IO maps are
            // compared pairwise by position, so Load must keep their order.
            Assert.Equal(msm.CardParamsMaps.Keys, back.CardParamsMaps.Keys);
            AssertSameProperties(msm.CardParamsMaps[0], back.CardParamsMaps[0]);
            Assert.Equal(msm.AxisParamsMaps.Count, back.AxisParamsMaps.Count);
            for (int i = 0; i < msm.AxisParamsMaps.Count; i++)
            {
                AssertSameProperties(msm.AxisParamsMaps[i], back.AxisParamsMaps[i]);
            }
            Assert.Equal(msm.IoMaps.Count, back.IoMaps.Count);
            for (int i = 0; i < msm.IoMaps.Count; i++)
            {
                AssertSameProperties(msm.IoMaps[i], back.IoMaps[i]);
            }
        }

        [Fact]
        public void ARepeatedCardIndexKeepsTheLast()
        {
            string file = System.IO.Path.GetTempFileName();
            // Both CardMap elements use index 0. Only one entry may remain, and it must be the
            // later one, b.xml.
            File.WriteAllText(file, "<MotionManage GlobalVelocityScale=\"1\">"
                + "<CardMap CardIndex=\"0\" ModuleFile=\"\" ModuleConfigFile=\"a.xml\" />"
                + "<CardMap CardIndex=\"0\" ModuleFile=\"\" ModuleConfigFile=\"b.xml\" /></MotionManage>");
            MotionSystemManager msm = new MotionSystemManager();
            msm.Load(file);
            File.Delete(file);
            Assert.Single(msm.CardParamsMaps);
            Assert.Equal("b.xml", msm.CardParamsMaps[0].ModuleConfigFile);
        }

        [Fact]
        public void AddNewCardTakesTheHighestIndexPlusOneAndDeleteLastCardRemovesTheHighest()
        {
            MotionSystemManager msm = new MotionSystemManager();
            // Three adds give keys 0, 1 and 2. After key 1 is removed, the next add takes the
            // highest key plus one, 2 + 1 = 3, instead of reusing 1. DeleteLastCard then removes
            // key 3.
            msm.AddNewCard();
            msm.AddNewCard();
            msm.AddNewCard();
            msm.CardParamsMaps.Remove(1);
            msm.AddNewCard();
            Assert.Equal(new[] { 0, 2, 3 }, msm.CardParamsMaps.Keys.OrderBy(k => k));
            Assert.Equal(3, msm.CardParamsMaps[3].CardIndex);
            msm.DeleteLastCard();
            Assert.Equal(new[] { 0, 2 }, msm.CardParamsMaps.Keys.OrderBy(k => k));
        }

        [Fact]
        public void ReLoadClosesTheCardsItDrops()
        {
            MotionSystemManager msm = Shipped.Load();
            BelnoFen.Motion.Intf.ICard old = msm.CardMaps[0].Card;
            // ReLoad must close the card it drops and build a new card object for index 0.
            msm.ReLoad();
            Assert.False(old.IsInitialized);
            Assert.NotSame(old, msm.CardMaps[0].Card);
        }

        [Fact]
        public void CreateMapsRecordEveryRequestedNameResolvedOrNot()
        {
            MotionSystemManager msm = Shipped.Load();
            // Each name is recorded once per list, in the order it is first requested, whether it
            // resolves or not. The repeated X is not added again and the empty name is never
            // recorded. Buzzer requested as an input returns null but still lands in the input
            // list.
            Assert.Null(msm.CreateAxisMap("Nope"));
            Assert.NotNull(msm.CreateAxisMap("X"));
            msm.CreateAxisMap("X");
            Assert.Null(msm.CreateAxisMap(""));
            Assert.Null(msm.CreateIOMap("Ghost", IOType.Input));
            Assert.Null(msm.CreateIOMap("Buzzer", IOType.Input));
            Assert.NotNull(msm.CreateIOMap("Buzzer", IOType.Output));
            Assert.Equal(new[] { "Nope", "X" }, msm.AxisMapNameList);
            Assert.Equal(new[] { "Ghost", "Buzzer" }, msm.InPutMapNameList);
            Assert.Equal(new[] { "Buzzer" }, msm.OutPutMapNameList);
        }

        [Fact]
        public void AliveNamesIgnoreEmptyNamesAndKeepIoTypesApart()
        {
            MotionSystemManager msm = Shipped.Load();
            // The maps with empty names show that an empty name never counts as alive. Buzzer
            // shows that IO names are matched per IO type.
            msm.AxisParamsMaps.Add(new AxisParams { MapName = "" });
            msm.IoMaps.Add(new IOParams { MapName = "" });
            Assert.False(msm.IsAliveAxisName(""));
            Assert.True(msm.IsAliveAxisName("X"));
            Assert.False(msm.IsAliveIOName("", IOType.Input));
            Assert.True(msm.IsAliveIOName("Buzzer", IOType.Output));
            Assert.False(msm.IsAliveIOName("Buzzer", IOType.Input));
        }

        [Fact]
        public void GlobalVelocityScaleClampsToTenthToTen()
        {
            try
            {
                // Values below 0.1 are clamped up to 0.1 and values above 10 down to 10, so 0.05
                // gives 0.1 and 25 gives 10. Loading a file without the attribute leaves the scale
                // at 0.1.
                MotionSystemManager.GlobalVelocityScale = 0.05;
                Assert.Equal(0.1, MotionSystemManager.GlobalVelocityScale);
                MotionSystemManager.GlobalVelocityScale = 25;
                Assert.Equal(10, MotionSystemManager.GlobalVelocityScale);
                MotionSystemManager.GlobalVelocityScale = 2.5;
                Assert.Equal(2.5, MotionSystemManager.GlobalVelocityScale);
                string file = System.IO.Path.GetTempFileName();
                File.WriteAllText(file, "<MotionManage />");
                new MotionSystemManager().Load(file);
                File.Delete(file);
                Assert.Equal(0.1, MotionSystemManager.GlobalVelocityScale);
            }
            finally
            {
                MotionSystemManager.GlobalVelocityScale = 1;
            }
        }
    }
}
