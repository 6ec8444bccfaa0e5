/*
 * Exercises the DMC card through the shipped configuration. Most tests get a freshly loaded and
 * opened manager from Shipped.Load, look up an axis or IO point by map name, send a command and
 * poll IsBusy until the axis settles. Two tests call the card class and the error check directly,
 * without the manager.
 */
using System;
using System.Threading;
using BelnoFen.Motion.Intf;
using BelnoFen.Motion.Manage;
using BelnoFen.Structs;
using Motion.DMC;
using Xunit;

namespace MotionTests
{
    public class DmcTests
    {
        [Fact]
        public void CardLoadBuildsTheCountsOfItsXmlAndThrowsForAMissingFile()
        {
            // The counts come from the shipped card XML: four axes, the fourth with one input and
            // one output of its own, plus eight general inputs and eight general outputs. Load is
            // expected to fail on a missing file and leave the card uninitialised.
            ICard card = Shipped.Load().CardMaps[0].Card;
            Assert.Equal(4, card.Axes.Count);
            Assert.Equal(1, card.Axes[3].InputIOs.Count);
            Assert.Equal(1, card.Axes[3].OutputIOs.Count);
            Assert.Equal(8, card.InputIOs.Count);
            Assert.Equal(8, card.OutputIOs.Count);
            Assert.ThrowsAny<Exception>(() => card.Load("config/missing.xml"));
            Assert.False(card.IsInitialized);
        }

        [Fact]
        public void AbsMoveReachesTheScaledTargetAndIsBusyClears()
        {
            AxisMap z = Shipped.Load().CreateAxisMap("Z");
            z.Position = 0;
            // The move runs in the background, so IsBusy is true right after the command. WaitIdle
            // then polls for about two seconds. Map position 5 appears as -1000 on the card axis,
            // a factor of -200 between map and axis units.
            z.AbsMove(5);
            Assert.True(z.IsBusy);
            Shipped.WaitIdle(z);
            Assert.False(z.IsBusy);
            Assert.Equal(5, z.Position);
            Assert.Equal(-1000, z.Axis.Position);
        }

        [Fact]
        public void JogThenDecStopStopsShortOfTheFarTarget()
        {
            AxisMap x = Shipped.Load().CreateAxisMap("X");
            x.Position = 0;
            x.JogPositive();
            // After 100 ms of jogging the position must be positive, and DecStop must return with
            // the axis already idle. A second read 50 ms later confirms the axis has stopped
            // moving.
            Thread.Sleep(100);
            x.DecStop();
            Assert.False(x.IsBusy);
            double stopped = x.Position;
            Assert.InRange(stopped, 0.01, 999999);
            Thread.Sleep(50);
            Assert.Equal(stopped, x.Position);
        }

        [Fact]
        public void HomeEndsAtZeroWithOriginTrue()
        {
            AxisMap x = Shipped.Load().CreateAxisMap("X");
            // Starting at 1 rather than 0 makes Origin false before homing. Home must then bring
            // the position back to 0 and set Origin.
            x.Position = 1;
            Assert.False(x.Origin);
            x.Home();
            Shipped.WaitIdle(x);
            Assert.Equal(0, x.Position);
            Assert.True(x.Origin);
        }

        [Fact]
        public void OutputsSetResetAndReverseAndTheInputOfTheSameNumberFollows()
        {
            MotionSystemManager msm = Shipped.Load();
            GPIOMap buzzer = msm.CreateIOMap("Buzzer", IOType.Output);
            GPIOMap door = msm.CreateIOMap("DoorClosed", IOType.Input);
            buzzer.Reset();
            Assert.False(buzzer.GetValue());
            Assert.False(door.GetValue());
            // DoorClosed has the same number as Buzzer, so setting the output also turns that
            // input on.
            buzzer.Set();
            Assert.True(buzzer.GetValue());
            Assert.True(door.GetValue());
            // ReverseOutput(1000) blocks while the output is inverted, so it runs on its own
            // thread. After 200 ms the output reads false, and once the thread ends it reads true
            // again.
            Thread reverse = new Thread(() => buzzer.ReverseOutput(1000));
            reverse.Start();
            Thread.Sleep(200);
            Assert.False(buzzer.GetValue());
            reverse.Join();
            Assert.True(buzzer.GetValue());
            buzzer.Reset();
        }

        [Fact]
        public void Dmc1380YSwitchesOutputsOnlyOnceInitialised()
        {
            Dmc1380Y card = new Dmc1380Y();
            // setOutON fails before init and succeeds after it. At the card level, bit 5 reads 0
            // after setOutON and 1 after setOutOFF.
            Assert.False(card.setOutON(5));
            Assert.True(card.init());
            Assert.True(card.setOutON(5));
            Assert.Equal(0, Dmc1380.d1000_get_outbit(5));
            Assert.True(card.setOutOFF(5));
            Assert.Equal(1, Dmc1380.d1000_get_outbit(5));
            card.CloseCord();
        }

        [Fact]
        public void CheckErrorThrowsDMCExceptionNamingTheCode()
        {
            // Code 0 must pass without throwing. Code 3 must throw a DMCException whose message
            // names ERR_TIMEOUT.
            DmcAxis.CheckError(0);
            DMCException e = Assert.Throws<DMCException>(() => DmcAxis.CheckError(3));
            Assert.Contains("ERR_TIMEOUT", e.Message);
        }
    }
}
