/*
 * Starts the program's motion service from the output folder, then checks its registration, card
 * state and name lookups, and finally that service teardown closes the card. Test parallelization
 * is turned off for the whole assembly, because these tests share static state such as the
 * framework services and the current directory.
 */
using System;
using BelnoFen;
using WindowsFormsApplication2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MotionTests
{
    public class StartTests
    {
        [Fact]
        public void StartLoadsTheShippedConfigurationAndOpensTheCard()
        {
            Environment.CurrentDirectory = Shipped.Folder;
            MotionService motion = Program.Start();
            Assert.Same(motion, Framework.GetSystemService(Context.SERVICE_MOTION));
            Assert.True(motion.Manager.IsInitialized);
            Assert.NotNull(motion.CreateAxisMap("X"));
            Assert.Null(motion.CreateAxisMap("NoSuchAxis"));
            Assert.Contains("Buzzer", motion.Manager.OutPutMapNameList);
        }

        [Fact]
        public void TeardownClosesTheCard()
        {
            Environment.CurrentDirectory = Shipped.Folder;
            MotionService motion = Program.Start();
            // After DoDestory, both the card map and the manager must report that they are not
            // initialized.
            ServiceManager.GetInstance().DoDestory();
            Assert.False(motion.Manager.CardMaps[0].IsInitialized);
            Assert.False(motion.Manager.IsInitialized);
        }
    }
}
