/*
 * Runs a genetic search on a worker thread and shows its progress in a grid and a text block. Each
 * generation resets every role to (9,9), replays its directions through MapManager.TryMove, scores
 * it, picks two parents by roulette, crosses and mutates them in place, then stops if any role
 * scored 1. Controls are touched only through Dispatcher.BeginInvoke, since the loop runs off the
 * UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Learning
{
    public partial class MainPage : UserControl
    {
        Thread thread1;
        RoleManager roleManager;
        List<Role> list = new List<Role>();
        public MainPage()
        {
            InitializeComponent();

            // A Thread can be started only once, so button1 starts a new one each time none is running.
            thread1 = new Thread(yichuan);
            dataGrid1.ItemsSource = list;
        }
        void yichuan()
        {
            MapManager mapmanager = new MapManager();
            // Marks (9,9) as -1; TryMove enters only cells equal to 0, so no role can step back
            // onto this cell.
            MapManager.Map[0, 9, 9] = -1;//设置目标为-1
            roleManager = new RoleManager();
            for (int i = 0; i < 20; i++)
            {
                roleManager.RoleList.Add(RoleManager.GetRandomRole(9, 9));
            }
            while (true)
            {
                // Each generation puts every agent back on the start (9,9) and replays its moves.
                for (int i = 0; i < roleManager.RoleList.Count; i++)
                {
                    Role r = roleManager.RoleList[i];
                    r.X = 9;
                    r.Y = 9;
                    foreach (Direction item in r.Directions)
                    {
                        mapmanager.TryMove(ref r, item);
                    }
                }

                // Grades come from the positions just reached; the check below reads these same
                // grades, not grades taken after crossover and mutation.
                roleManager.RoleList.ForEach(a => a.GetGrade(Global.ENDX, Global.ENDY));//评分

                UpdataDG();

                //选择出好的个体
                Role dad = roleManager.GetRole();
                Role mom;
                do
                {
                    mom = roleManager.GetRole();
                }
                while (mom == dad);

                roleManager.CrossOver(ref dad, ref mom);

                dad.Mutate();
                mom.Mutate();

                roleManager.RoleList.ForEach((Role a) => 
                {
                    if (a.Grade == 1) 
                    {
                        ShowMessage("ok");
                        // A grade of 1 means a distance of 0 from (Global.ENDX, Global.ENDY);
                        // aborting the current thread ends the loop.
                        Thread.CurrentThread.Abort();
                    }
                });
                this.Dispatcher.BeginInvoke(()=> 
                {
                    OPTime++;
                    textBlock1.Text = "第" + OPTime + "次 总分:" + Environment.NewLine + "最佳表现的终点一个路线和终点" + Environment.NewLine;

                    // Takes the highest grade; that role's X/Y and its direction names are
                    // appended to the text.
                    Role r = roleManager.RoleList.OrderByDescending(a => a.Grade).FirstOrDefault();
                    textBlock1.Text += r.X + "/" + r.Y+Environment.NewLine;
                    r.Directions.ToList().ForEach(a =>
                    {
                        textBlock1.Text += a.ToString();
                    });
                });

                // Paces generations at one per half second plus the time the work takes.
                Thread.Sleep(500);
            }
        }
        int OPTime = 0;
        void UpdataDG()
        {
            this.Dispatcher.BeginInvoke(() =>
            {
                // Clearing ItemsSource before assigning a fresh copy makes the grid rebind and
                // show the new grades; the copy holds the same Role objects.
                dataGrid1.ItemsSource = null;
                list = roleManager.RoleList.ToList();
                dataGrid1.ItemsSource =list;
            });
        }
        void ShowMessage(object message)
        {
            this.Dispatcher.BeginInvoke(() =>
            {
                MessageBox.Show( message.ToString());
            });
        }


        private void button1_Click(object sender, RoutedEventArgs e)
        {
            if (!thread1.IsAlive)
            {
                thread1 = new Thread(yichuan);
                thread1.Start();
            }
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any exception from Abort is swallowed, so the click then does nothing further.
                thread1.Abort();
            }
            catch (Exception)
            {
                
            }
        }
    }
}
