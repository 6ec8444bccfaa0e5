/*
 * Shared helpers for the tests: the output folder and its shipped configuration, loading and
 * opening a manager, waiting for an axis to go idle, reading private fields, and answering message
 * boxes while an action runs. Load first sets the current directory to the output folder, so
 * relative paths in the configuration, such as config/DMC1000.xml, resolve there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelnoFen.Motion.Manage;

namespace MotionTests
{
    /// <summary>
    /// The shipped configuration in the test output folder, loaded as the program loads it.
    /// </summary>
    static class Shipped
    {
        public static string Folder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// A copy of config/MotionManage.xml in a temporary file, for tests that save.
        /// </summary>
        public static string CopyConfig()
        {
            string file = Path.GetTempFileName();
            // Overwrite is true because GetTempFileName has already created an empty file at that
            // path.
            File.Copy(Path.Combine(Folder, "config", "MotionManage.xml"), file, true);
            return file;
        }

        public static MotionSystemManager Load(string file = null)
        {
            Environment.CurrentDirectory = Folder;
            MotionSystemManager msm = new MotionSystemManager();
            msm.Load(file ?? Path.Combine(Folder, "config", "MotionManage.xml"));
            // Open runs straight after Load, so every test receives a manager with its cards
            // opened.
            msm.Open();
            return msm;
        }

        public static void WaitIdle(AxisMap axis)
        {
            // Polls every 10 ms for at most 200 rounds, about two seconds. If the axis is still
            // busy after that, it returns silently and leaves the failure to the caller's
            // assertions.
            for (int i = 0; i < 200 && axis.IsBusy; i++)
            {
                Thread.Sleep(10);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            // Only private instance fields declared on the owner's runtime type are found. For an
            // unknown name GetField returns null, and the call then throws.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Answers every message box that opens while action runs, and returns their texts.
        /// </summary>
        public static List<string> AnswerMessageBoxes(Action action)
        {
            List<string> texts = new List<string>();
            // A Windows Forms timer ticks on the UI thread while a modal message box runs its
            // message loop, so the handler can close boxes that open inside action.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot first, because closing a form changes
                // Application.OpenForms while it is being enumerated.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add(Field<string>(box, "msgbox_text"));
                    box.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing the timer stops it, so no box opened after action returns is touched.
                timer.Dispose();
            }
            return texts;
        }
    }
}
