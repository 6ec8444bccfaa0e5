/*
 * Checks that the Framework singleton raises SystemEvent and that SystemEventArgs stores named
 * parameters. The handler is detached before the assertion so the shared singleton keeps no
 * handler from this test.
 */
using System;
using System.Collections.Generic;
using BelnoFen;
using WindowsFormsApplication2;
using Xunit;

namespace MotionTests
{
    public class FrameworkTests
    {
        [Fact]
        public void NotifyConfigChangedRaisesSystemEvent()
        {
            List<string> seen = new List<string>();
            EventHandler<SystemEventArgs> handler = (s, e) => seen.Add(e.EventType);
            Framework.GetInstance().SystemEvent += handler;
            Framework.NotifyConfigChanged();
            Framework.GetInstance().SystemEvent -= handler;
            Assert.Equal(new[] { SystemEventArgs.CONFIG_CHANGED }, seen);
        }

        [Fact]
        public void SystemEventArgsKeepsNamedParameters()
        {
            Assert.Equal(SystemEventArgs.UNKNOW, new SystemEventArgs().EventType);
            SystemEventArgs e = new SystemEventArgs(SystemEventArgs.TRIGGER_ALARM);
            // Adding key a twice keeps the last value, and a null value prints as null.
            // GetParamterStrs joins the entries as name: value with nothing between them, giving
            // "a: 2b: null".
            e.AddParamter("a", 1);
            e.AddParamter("a", 2);
            e.AddParamter("b", null);
            Assert.Equal(2, e.GetParameter("a"));
            Assert.Throws<KeyNotFoundException>(() => e.GetParameter("c"));
            Assert.Equal("a: 2b: null", e.GetParamterStrs());
        }
    }
}
