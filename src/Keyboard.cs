using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SyviRen
{
    /// <summary>
    /// Picks a key from the areas laid over a 568x181 picture. A click on an area sets
    /// KeyCode.ScanCode to the area's code, a click on a modifier toggles its bit in
    /// KeyCode.Modifier, and a click outside every area sets ScanCode to 0. The picture shows the
    /// areas and marks the current key and the modifiers held.
    /// </summary>
    public class Keyboard
    {
        public enum Types
        {
            Keyboard,
            Gamepad
        }

        /// <summary>
        /// The modifiers have the usage ids 0xE0 (left Ctrl) to 0xE7 (right GUI); the id less
        /// 0xE0 is their bit in the modifier byte.
        /// </summary>
        public const int FirstModifier = 0xE0;

        /// <summary>
        /// One string a row of keys from the left edge: "name:code" in hex, or "name:code:width"
        /// where the width differs from the table's; a token without a name is a gap.
        /// </summary>
        static readonly string[] keyboardRows = {
            "Esc:29 :0 F1:3A F2:3B F3:3C F4:3D :0:15 F5:3E F6:3F F7:40 F8:41 :0:15 F9:42 F10:43 F11:44 F12:45 :0:14 PrtSc:46 ScrLk:47 Pause:48",
            "`:35 1:1E 2:1F 3:20 4:21 5:22 6:23 7:24 8:25 9:26 0:27 -:2D =:2E Bksp:2A:60 :0:14 Ins:49 Home:4A PgUp:4B",
            "Tab:2B:45 Q:14 W:1A E:08 R:15 T:17 Y:1C U:18 I:0C O:12 P:13 [:2F ]:30 \\:31:45 :0:14 Del:4C End:4D PgDn:4E",
            "Caps:39:53 A:04 S:16 D:07 F:09 G:0A H:0B J:0D K:0E L:0F ;:33 ':34 Enter:28:67",
            "LShift:E1:68 Z:1D X:1B C:06 V:19 B:05 N:11 M:10 ,:36 .:37 /:38 RShift:E5:82 :0:44 Up:52",
            "LCtrl:E0:38 LGUI:E3:38 LAlt:E2:38 Space:2C:186 RAlt:E6:38 RGUI:E7:38 App:65:36 RCtrl:E4:38 :0:14 Left:50 Down:51 Right:4F"
        };

        /// <summary>
        /// The eight directions, Z and R; the buttons 1 to 32 follow in four rows of eight.
        /// </summary>
        static readonly string[] gamepadRows = {
            "LeftUp:47 Up:43 RightUp:46 :0:15 ZUp:49 RUp:4B",
            "Left:41 :0 Right:40",
            "LeftDown:45 Down:42 RightDown:44 :0:15 ZDown:48 RDown:4A"
        };

        class Area
        {
            public string Name;
            public int Code;
            public Rectangle Bounds;

            public Area(string name, int code, Rectangle bounds)
            {
                Name = name;
                Code = code;
                Bounds = bounds;
            }
        }

        static readonly List<Area> keyboardAreas = Layout(keyboardRows, 30, 30);
        static readonly Font font = new Font(FontFamily.GenericSansSerif, 6.5F);

        PictureBox pictureBox;
        List<Area> areas;
        KeyCode keyCode = new KeyCode();

        public KeyCode KeyCode
        {
            get { return keyCode; }
            set { keyCode = value; }
        }

        public Keyboard(PictureBox pictureBox, Types type)
        {
            this.pictureBox = pictureBox;
            if (type == Types.Keyboard)
            {
                areas = keyboardAreas;
            }
            else
            {
                areas = Layout(gamepadRows, 45, 45);
                for (int i = 0; i < 32; i++)
                {
                    areas.Add(new Area((i + 1).ToString(), i + 1, new Rectangle(255 + (i % 8) * 39, (i / 8) * 45, 39, 45)));
                }
            }
            pictureBox.Paint += new PaintEventHandler(OnPaint);
        }

        static List<Area> Layout(string[] rows, int height, int width)
        {
            List<Area> list = new List<Area>();
            for (int row = 0; row < rows.Length; row++)
            {
                int x = 0;
                foreach (string token in rows[row].Split(' '))
                {
                    string[] part = token.Split(':');
                    int w = part.Length > 2 ? int.Parse(part[2]) : width;
                    if (part[0] != "")
                    {
                        list.Add(new Area(part[0], Convert.ToInt32(part[1], 16), new Rectangle(x, row * height, w, height)));
                    }
                    x += w;
                }
            }
            return list;
        }

        /// <summary>
        /// The key's name in the keyboard layout; a code that has none is shown in hex.
        /// </summary>
        public static string KeyName(int code)
        {
            Area area = keyboardAreas.Find(a => a.Code == code);
            return area != null ? area.Name : code.ToString("X2");
        }

        public void OnMouseClick(MouseEventArgs e)
        {
            Area area = areas.Find(a => a.Bounds.Contains(e.Location));
            int code = area != null ? area.Code : 0;
            if (code >= FirstModifier)
            {
                keyCode.Modifier ^= 1 << (code - FirstModifier);
            }
            else
            {
                keyCode.ScanCode = code;
            }
            pictureBox.Invalidate();
        }

        bool IsMarked(Area area)
        {
            if (area.Code >= FirstModifier)
            {
                return (keyCode.Modifier & (1 << (area.Code - FirstModifier))) != 0;
            }
            return area.Code == keyCode.ScanCode;
        }

        void OnPaint(object sender, PaintEventArgs e)
        {
            foreach (Area area in areas)
            {
                Rectangle key = new Rectangle(area.Bounds.X + 1, area.Bounds.Y + 1, area.Bounds.Width - 2, area.Bounds.Height - 2);
                if (IsMarked(area))
                {
                    e.Graphics.FillRectangle(Brushes.Yellow, key);
                }
                e.Graphics.DrawRectangle(Pens.Gray, key);
                e.Graphics.DrawString(area.Name, font, Brushes.Black, key);
            }
        }
    }
}
