// A plain stand-in for the game's login, app and web servers.
// The web side for the menus: the user-name check, the balances after a web purchase, the title room
// page, and the images the game loads over HTTP: rule slides (WebSlideShowInfo) and news (MsInfo).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Numer0n.Stubs
{
    public sealed partial class WebServer
    {
        /// <summary>Slides per kind, as WebSlideShowInfo asks for them (~game/slide/{lang}/{kind}/{01..}.png).</summary>
        public static readonly Dictionary<string, int> SlideCount = new Dictionary<string, int>(StringComparer.Ordinal)
        {
            { "rule", 5 }, { "item", 7 }, { "screen", 3 }, { "battlemode", 3 }, { "afterbattle", 3 },
        };

        private static readonly Regex SlidePath = new Regex(@"^/~game/slide/(ja|en|ko)/([a-z]+)/(\d\d)\.png$");
        private static readonly Regex NewsPath = new Regex(@"^/~game/news/(title|detail)(\d+)\.PNG$");

        private bool NameFree(string name)
        {
            name = (name ?? string.Empty).Trim();
            return name.Length > 0 && _server.Users.WithAll(users => users.All(u => u.UserName != name));
        }

        private string PlayerBalance(string userID)
        {
            return _server.Users.WithUser(userID, user => user == null ? string.Empty
                : string.Format("{0},{1},{2}", user.Gold, user.Ticket, user.Chip));
        }

        /// <summary>The title room: the titles the user holds (title IDs from 1, as the client counts them).</summary>
        private string TitlePage(string userID)
        {
            string title = _server.Users.WithUser(userID, user => user == null ? null : user.Title);
            if (title == null)
            {
                return "<html><body>unknown user</body></html>";
            }
            IEnumerable<string> held = title.Select((c, i) => c == '1' ? "<li>title " + (i + 1) + "</li>" : null).Where(s => s != null);
            return "<html><body><h1>Titles of " + WebUtility.HtmlEncode(userID) + "</h1><ul>" + string.Concat(held) + "</ul></body></html>";
        }

        /// <summary>A slide or news image the game asks for: a blank PNG of the screen's width.</summary>
        private static bool TryImage(string path, out byte[] png)
        {
            png = null;
            Match m = SlidePath.Match(path);
            int count, n;
            if (m.Success && SlideCount.TryGetValue(m.Groups[2].Value, out count) && int.TryParse(m.Groups[3].Value, out n) && n >= 1 && n <= count)
            {
                png = BlankPng(640, 960);
            }
            m = NewsPath.Match(path);
            if (m.Success && int.TryParse(m.Groups[2].Value, out n) && n >= 1 && n <= 5)
            {
                png = m.Groups[1].Value == "title" ? BlankPng(560, 120) : BlankPng(560, 800);
            }
            return png != null;
        }

        /// <summary>A white greyscale PNG of the given size.</summary>
        public static byte[] BlankPng(int width, int height)
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[width + 1];
                for (int x = 1; x <= width; x++)
                {
                    row[x] = 0xFF;
                }
                for (int y = 0; y < height; y++)
                {
                    z.Write(row, 0, row.Length);
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] ihdr = new byte[13];
            BigEndian(ihdr, 0, width);
            BigEndian(ihdr, 4, height);
            ihdr[8] = 8; // bit depth; colour type 0 (greyscale), compression, filter, interlace 0
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            byte[] crc = new byte[4];
            BigEndian(crc, 0, (int)Crc32(head, 4, 4, data));
            s.Write(crc, 0, 4);
        }

        private static void BigEndian(byte[] b, int at, int value)
        {
            b[at] = (byte)(value >> 24);
            b[at + 1] = (byte)(value >> 16);
            b[at + 2] = (byte)(value >> 8);
            b[at + 3] = (byte)value;
        }

        private static uint Crc32(byte[] type, int at, int length, byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            IEnumerable<byte> all = type.Skip(at).Take(length).Concat(data);
            foreach (byte b in all)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }
    }
}
