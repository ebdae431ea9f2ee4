/*
 * Runs the full-screen welcome display on the monitor named in the settings. On load the form
 * moves to that screen. With Art 1 it plays the configured DVD through the AxVLCPlugin2 playlist;
 * otherwise it starts timer_Routine, which every RefreshTime ticks rotates one label between the
 * customer list from Allgemein.DB_GetKunden and two fixed greetings. With Art 2 the Shown event
 * also plays one randomly chosen file from Allgemein.Filme, and Laufschriften and refreshcounter
 * are set in Load before the ticks use them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Tools;
using WP_WillkommenTerminal_Videos.Properties;
using System.IO;

namespace WP_WillkommenTerminal_Videos
{
    public partial class frmWillkommenterminal : Form
    {
        private int TextIndex = 0;
        private Label[] Laufschriften;
        int refreshcounter = 0;
        int mPosx = 0;
        int mposy = 0;

        public frmWillkommenterminal()
        {
            InitializeComponent();
        }

        private void Videos()
        {
            try
            {
                // When called from another thread the method re-invokes itself on the UI thread
                // and returns, so the player is touched only on the thread that owns it.
                if (AxVLCPlugin2.InvokeRequired)
                {
                    CallVideoplayerDelegate VD = new CallVideoplayerDelegate(Videos);
                    Invoke(VD, new object[] { });
                    return;
                }

                Tools.Graphic.SetLabelPosition(ref this.lblTime, 32, 50);
                this.lblTime.ForeColor = Color.Red;
                Tools.Graphic.SetControlSize(ref this.lblTime, 85);
                this.lblTime.Visible = true;

                Random r = new Random();
                // Next returns an index from 0 to Count - 1; with an empty Filme list it returns
                // 0, the indexing throws, and the catch shows the exception.
                int film = r.Next(Allgemein.Filme.Count);

                String extension = Path.GetExtension(Allgemein.Filme[film]);

                // The extension is compared upper-cased, so both .iso and .ISO files get the "3:"
                // prefix.
                if(extension.ToUpper().EndsWith("ISO"))
                {
                    AxVLCPlugin2.playlist.clear();
                    AxVLCPlugin2.playlist.add("3:" + Allgemein.Filme[film]);
                }
                else
                {
                    AxVLCPlugin2.playlist.clear();
                    AxVLCPlugin2.playlist.add(Allgemein.Filme[film]); 
                }
                  

                AxVLCPlugin2.playlist.play();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Willkommenterminal - Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void frmWillkommenterminal_Load(object sender, EventArgs e)
        {
            if (Allgemein.Art >= 1)
            {
                this.Cursor = Cursors.No;
                try
                {
                    foreach (Screen Wk_Screen in Screen.AllScreens)
                    {
                        // Device names are compared case-insensitively; if no screen matches, the
                        // form keeps its designer position and size. The position comes from the
                        // working area but the size from the full bounds.
                        if (Wk_Screen.DeviceName.ToUpper() == Allgemein.TargetMonitor.ToUpper())
                        {

                            this.Location = Wk_Screen.WorkingArea.Location;
                            this.Left = Wk_Screen.WorkingArea.Left;
                            this.Top = Wk_Screen.WorkingArea.Top;
                            this.Width = Wk_Screen.Bounds.Width;
                            this.Height = Wk_Screen.Bounds.Height;
                        }
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("KUNW - Start1: {0}", ex.ToString()), "Willkommenterminal - Fehler", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }


                if (Allgemein.Art == 1)
                {
                    // The drive must end with a colon after trimming, so "D:" plays
                    // D:\VIDEO_TS\VIDEO_TS.IFO, while "D" or an empty value only shows the
                    // warning.
                    if (Allgemein.DVD_Drive.Trim().Length > 0 && Allgemein.DVD_Drive.Trim().EndsWith(":"))
                    {
                        this.AxVLCPlugin2.playlist.add(Allgemein.DVD_Drive + "\\VIDEO_TS\\VIDEO_TS.IFO");
                        this.AxVLCPlugin2.playlist.play();
                    }
                    else
                    {
                        MessageBox.Show("Kein DVD-Laufwerk definiert!",
                                        "Willkommenterminal - Fehler", 
                                        MessageBoxButtons.OK, 
                                        MessageBoxIcon.Exclamation);
                    }
                }
                else
                //normale Darstellung
                {
                    // Starting at RefreshTime - 1 makes the first text change come after
                    // RefreshTime ticks; with RefreshTime below 1 the counter starts under zero,
                    // is only decremented further, and the text never changes.
                    refreshcounter = Allgemein.RefreshTime - 1;
                    this.timer_Routine.Enabled = true;
                    this.lblContent.Width = this.Width - 1;
                    this.Laufschriften = new Label[] { this.lblContent };
                    this.lblContent.Visible = true;
                }
            }
        }

        private void frmWillkommenterminal_Shown(object sender, EventArgs e)
        {
            if (Allgemein.Art == 2)
            {
                Videos();
            }
        }

        private void timer_Routine_Tick(object sender, EventArgs e)
        {
            // Example with RefreshTime 3: the counter goes 2, 1, 0, the text changes on every
            // third tick, and the counter then resets to 2.
            if (refreshcounter == 0)
            {
                this.lblTime.Text = string.Format("{0} Uhr", System.DateTime.Now.ToShortTimeString());
                refreshcounter = Allgemein.RefreshTime - 1;
                // TextIndex cycles 1, 2, 0; as it starts at 0, the first change shows the first
                // greeting and the customer list appears on every third change.
                if (this.TextIndex == 2)
                {
                    this.TextIndex = 0;
                }
                else
                {
                    this.TextIndex++;
                }
                foreach (Label Laufschrift in this.Laufschriften)
                {
                    switch (this.TextIndex)
                    {
                        case 0:
                            // The database is queried on the UI thread each time this case is
                            // reached.
                            Laufschrift.Text = Allgemein.DB_GetKunden();
                            break;

                        case 1:
                            Laufschrift.Text = "***        Herzlich Willkommen        ***  *** bei  M u s t e r  A u t o h a u s ***   ";
                            break;

                        case 2:
                            Laufschrift.Text = "***     Unsere Mitarbeiter stehen Ihnen jederzeit für Auskünfte zur Verfügung !     ***";
                            break;
                    }
                }
            }
            else
            {
                refreshcounter--;
                mPosx = Control.MousePosition.X;
                mposy = Control.MousePosition.Y;
            }
        }
    }

    public delegate void TimerDelegate(Label mLabel);
    public delegate void CallVideoplayerDelegate();
}
