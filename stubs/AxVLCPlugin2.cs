// Stand-in for VLC's ActiveX player control (AxAXVLC.AxVLCPlugin2), which can't run under Mono.
// It plays nothing: it keeps the playlist and, on play, shows the item it plays as its text and
// writes it to standard output.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AxAXVLC
{
    public class AxVLCPlugin2 : Label
    {
        public readonly Playlist playlist;

        public AxVLCPlugin2()
        {
            playlist = new Playlist(this);
            ForeColor = System.Drawing.Color.Gray;
            TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        }

        public class Playlist
        {
            private readonly AxVLCPlugin2 player;
            public readonly List<string> Items = new List<string>();

            public Playlist(AxVLCPlugin2 player)
            {
                this.player = player;
            }

            public void clear()
            {
                Items.Clear();
            }

            public int add(string mrl)
            {
                Items.Add(mrl);
                return Items.Count - 1;
            }

            public void play()
            {
                player.Text = Items[0];
                Console.WriteLine(string.Format("VLC spielt: {0}", Items[0]));
            }
        }
    }
}
