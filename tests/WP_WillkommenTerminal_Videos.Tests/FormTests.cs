/*
 * Drives the welcome form by reflection. Zeigen sets Allgemein.Art, shows the form and pumps
 * messages, and Feld reads its private controls. Tick fires the timer's OnTick by hand, so each
 * call steps the routine once without waiting a second. The tests check the DVD playlist for Art
 * 1, the video and the red, moved and enlarged clock for Art 2, and when the ticker text changes.
 * Parallel runs are switched off because the tests share Allgemein's static settings and the
 * WinForms message loop.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AxAXVLC;
using WP_WillkommenTerminal_Videos;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WP_WillkommenTerminal_Videos.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null and the
        /// call throw NullReferenceException, and a wrong T throws InvalidCastException.
        /// </summary>
        internal static T Feld<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        internal static frmWillkommenterminal Zeigen(int art)
        {
            // Set before the form exists, so the Load and Shown handlers wired in the designer run
            // with this value.
            Allgemein.Art = art;
            frmWillkommenterminal form = new frmWillkommenterminal();
            form.Show();
            // Lets queued messages run, so Shown has been handled before the test inspects the
            // form.
            Application.DoEvents();
            return form;
        }

        internal static string Tick(frmWillkommenterminal form)
        {
            Timer timer = Feld<Timer>(form, "timer_Routine");
            // Invoking OnTick would run the handler even on a stopped timer, so this checks that
            // the form really started it.
            Assert.True(timer.Enabled);
            // OnTick is protected. Invoking it raises Tick synchronously, which runs
            // timer_Routine_Tick once.
            typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
            return Feld<Label>(form, "lblContent").Text;
        }

        [Fact]
        public void Art1_SpieltDieDvd()
        {
            Allgemein.DVD_Drive = "D:";
            using (frmWillkommenterminal form = Zeigen(1))
            {
                AxVLCPlugin2 player = Feld<AxVLCPlugin2>(form, "AxVLCPlugin2");
                // With drive "D:", the playlist holds exactly one entry: the drive followed by
                // "\VIDEO_TS\VIDEO_TS.IFO".
                Assert.Equal(new[] { "D:\\VIDEO_TS\\VIDEO_TS.IFO" }, player.playlist.Items);
                Assert.Equal("D:\\VIDEO_TS\\VIDEO_TS.IFO", player.Text);
            }
        }

        /// <summary>
        /// An .iso path is expected to be played with a "3:" prefix, and an .mp4 path as given.
        /// </summary>
        [Theory]
        [InlineData("/filme/autohaus.iso", "3:/filme/autohaus.iso")]
        [InlineData("/filme/autohaus.mp4", "/filme/autohaus.mp4")]
        public void Art2_SpieltEinVideoUndZeigtDieUhrRot(string film, string gespielt)
        {
            Allgemein.Filme.Clear();
            Allgemein.Filme.Add(film);
            using (frmWillkommenterminal form = Zeigen(2))
            {
                Assert.Equal(gespielt, Feld<AxVLCPlugin2>(form, "AxVLCPlugin2").Text);
                Assert.True(form.Visible);
                Label lblTime = Feld<Label>(form, "lblTime");
                Assert.Equal(Color.Red, lblTime.ForeColor);
                // 32% of the width and 50% of the height, using the same integer maths as
                // Graphic.SetLabelPosition. For a 1024x768 client that is (327, 384).
                Assert.Equal(new Point(form.ClientSize.Width * 32 / 100, form.ClientSize.Height / 2), lblTime.Location);
                Assert.Equal(85f, lblTime.Font.SizeInPoints);
            }
        }

        [Fact]
        public void Laufschrift_WechseltNachRefreshTimeTicks()
        {
            // Trace with RefreshTime 2: the first tick leaves the ticker empty, ticks two and
            // three show the welcome text, and tick four switches to the staff text.
            Allgemein.RefreshTime = 2;
            Allgemein.Filme.Clear();
            Allgemein.Filme.Add("/filme/autohaus.mp4");
            using (frmWillkommenterminal form = Zeigen(2))
            {
                Assert.Equal("", Tick(form));
                Assert.StartsWith("***        Herzlich Willkommen", Tick(form));
                Assert.EndsWith("Uhr", Feld<Label>(form, "lblTime").Text);
                Assert.StartsWith("***        Herzlich Willkommen", Tick(form));
                Assert.StartsWith("***     Unsere Mitarbeiter", Tick(form));
            }
        }
    }
}
