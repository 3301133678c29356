extern alias sim;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IPH400.Tests
{
    /// <summary>
    /// The device stand-in and the program, started once for all tests as Program.Main starts
    /// it: a fresh config folder, the log-in as admin, MainForm, its Init, and the window shown,
    /// all on one UI thread. The TCP command server is switched on.
    /// </summary>
    public class App : IDisposable
    {
        public static readonly string Dir = ProgramFolder();
        public readonly sim::DeviceSim.Simulator Simulator;
        /// <summary>
        /// What the UI thread's handlers threw; the program would show each in an error dialog.
        /// </summary>
        public readonly List<Exception> Errors = new List<Exception>();
        readonly Thread uiThread;
        Control invoker;

        /// <summary>
        /// The program joins file names straight onto its folder, which ends with a separator
        /// when it runs; the test domain's folder does not, so it is given one.
        /// </summary>
        static string ProgramFolder()
        {
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            if (!setup.ApplicationBase.EndsWith("/"))
                setup.ApplicationBase += "/";
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        public App()
        {
            foreach (string file in new[] { "User.ini", "videoPreview.ini", "rs232lib.csv", "Rtsplib.csv" })
                File.Delete(Dir + "config/" + file);
            foreach (string dir in new[] { "Log", "firmware" })
                if (Directory.Exists(Dir + dir))
                    Directory.Delete(Dir + dir, true);
            File.WriteAllText(Dir + "config/config.ini", "[Server]\nEnable=1\n");
            // The test host keeps pool threads busy that the program's own start leaves free; the
            // program's device queries and preview fetches each wait on a pool task.
            ThreadPool.SetMinThreads(16, 16);
            Simulator = new sim::DeviceSim.Simulator(File.ReadAllLines(Path.Combine(Dir, "devices.txt")));
            Simulator.Start();
            ManualResetEvent ready = new ManualResetEvent(false);
            uiThread = new Thread(() =>
            {
                invoker = new Control();
                invoker.CreateControl();
                ready.Set();
                Application.ThreadException += (sender, e) => Errors.Add(e.Exception);
                Application.Run();
            }) { IsBackground = true };
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
            ready.WaitOne();
            Assert.Equal(DialogResult.OK, LogIn("admin", "admin").Result);
            Run(() =>
            {
                Program.mainForm = new MainForm();
                Program.mainForm.Init();
                Program.mainForm.Show();
            });
            Assert.True(Until(() => Program.Device.DeviceTXlist.Count == 2 && Program.Device.DeviceRXlist.Count == 2));
        }

        public sim::DeviceSim.Device this[string uuid]
        {
            get { return Simulator[uuid]; }
        }

        public void Dispose()
        {
            Simulator.Stop();
        }

        public T Run<T>(Func<T> work)
        {
            return (T)invoker.Invoke(work);
        }

        public void Run(Action work)
        {
            invoker.Invoke(work);
        }

        /// <summary>
        /// Runs the work on the UI thread and answers every message box it shows, also for a
        /// while after it returns when its workers may still show one; returns their texts.
        /// </summary>
        public List<string> Answering(DialogResult answer, Action work, int afterMs = 0)
        {
            List<string> messages = new List<string>();
            IAsyncResult running = invoker.BeginInvoke(work);
            DateTime end = DateTime.Now.AddSeconds(60), after = DateTime.MaxValue;
            while (DateTime.Now < end && DateTime.Now < after)
            {
                if (running.IsCompleted && after == DateTime.MaxValue)
                    after = DateTime.Now.AddMilliseconds(afterMs);
                MyMessageBox box = OpenForms().OfType<MyMessageBox>().FirstOrDefault(form => form.Visible && !form.IsDisposed);
                if (box != null)
                {
                    box.Invoke(new MethodInvoker(() => { messages.Add(box.Message); box.DialogResult = answer; }));
                    Until(() => !box.Visible || box.IsDisposed, 5000);
                }
                Thread.Sleep(50);
            }
            invoker.EndInvoke(running);
            return messages;
        }

        public static Form[] OpenForms()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return new Form[0];
            }
        }

        /// <summary>
        /// The log-in dialog, filled in and confirmed; its result and the messages it showed.
        /// </summary>
        public (DialogResult Result, List<string> Messages) LogIn(string user, string password)
        {
            LoginForm login = Run(() => new LoginForm());
            DialogResult result = DialogResult.None;
            List<string> messages = Answering(DialogResult.OK, () =>
            {
                login.Show();
                PPRoundedTextbox[] boxes = Find<PPRoundedTextbox>(login).ToArray();
                boxes[0].Text = user;
                boxes[1].Text = password;
                Find<PPButton>(login).Single().PerformClick();
                result = login.DialogResult;
                login.Dispose();
            });
            return (result, messages);
        }

        /// <summary>
        /// The pages a main window opened now offers the user logged in: the tree's leaves after
        /// the window has loaded. The command server is kept out of this window's way.
        /// </summary>
        public string[] PagesOfANewMainWindow()
        {
            NetWorkHelper.TcpServer server = Program.MyServer;
            IniFile.IniFileHelper config = new IniFile.IniFileHelper(Dir + @"config\config.ini");
            Program.MyServer = new NetWorkHelper.TcpServer();
            config.SetValue("Server", "Enable", "0");
            try
            {
                return Run(() =>
                {
                    using (MainForm main = new MainForm())
                    {
                        main.Show();
                        return Field<TreeView>(main, "treeView").Nodes.Cast<TreeNode>().SelectMany(node => node.Nodes.Cast<TreeNode>()).Select(node => node.Name).ToArray();
                    }
                });
            }
            finally
            {
                Program.MyServer = server;
                config.SetValue("Server", "Enable", "1");
            }
        }

        public static string Text(string key)
        {
            return new System.Resources.ResourceManager("IPH400.Language.en", typeof(MainForm).Assembly).GetString(key);
        }

        /// <summary>
        /// The controls of the type below the root, in the order they were added.
        /// </summary>
        public static IEnumerable<T> Find<T>(Control root) where T : Control
        {
            foreach (Control child in root.Controls.Cast<Control>())
            {
                if (child is T found)
                    yield return found;
                foreach (T below in Find<T>(child))
                    yield return below;
            }
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Raises the control's drop of the data, as a mouse drag ends on it.
        /// </summary>
        public static void Drop(Control target, object data, System.Drawing.Point screen = default(System.Drawing.Point))
        {
            Raise(target, "OnDragDrop", new DragEventArgs(new DataObject(data), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        [DllImport("libX11.so.6")]
        static extern IntPtr XOpenDisplay(string name);

        [DllImport("libX11.so.6")]
        static extern int XCloseDisplay(IntPtr display);

        [DllImport("libXtst.so.6")]
        static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, UIntPtr delay);

        [DllImport("libXtst.so.6")]
        static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, UIntPtr delay);

        /// <summary>
        /// Clicks the middle of the control with the X server's pointer, as the user's hand does.
        /// </summary>
        public static void Click(Control control)
        {
            Rectangle bounds = (Rectangle)control.Invoke(new Func<Rectangle>(() => control.RectangleToScreen(control.ClientRectangle)));
            IntPtr display = XOpenDisplay(null);
            XTestFakeMotionEvent(display, -1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, UIntPtr.Zero);
            XTestFakeButtonEvent(display, 1, true, UIntPtr.Zero);
            XTestFakeButtonEvent(display, 1, false, UIntPtr.Zero);
            XCloseDisplay(display);
        }

        /// <summary>
        /// Calls a protected event raiser of a control, as the user's click or drop would.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
        }

        /// <summary>
        /// Shows the page again, as F5 and the tree do, so that it rebuilds.
        /// </summary>
        public void Reload(Form page)
        {
            Run(() =>
            {
                page.Visible = false;
                page.Visible = true;
            });
        }

        public static bool Until(Func<bool> condition, int timeoutMs = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!Holds(condition))
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>
        /// The condition; false when it read one of the stand-in's lists while the stand-in added to it.
        /// </summary>
        static bool Holds(Func<bool> condition)
        {
            try
            {
                return condition();
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<App>
    {
    }
}
