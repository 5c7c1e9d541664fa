using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Advantech.IOUserCtl;
using Xunit;

namespace Tests
{
    public class HtmlFilesPackagerTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static int Sum(byte[] data, int from, int count)
        {
            int sum = 0;
            for (int i = from; i < from + count; i++)
                sum += data[i];
            return sum;
        }

        /// <summary>Lists src in the packager, ticks files with tick, presses Apply to write ehf and
        /// returns the messages it showed.</summary>
        private static List<string> Pack(string src, string ehf, Action<FormHtmlFilesPackager, CheckBox[]> tick)
        {
            var dialogs = new ModalDialogs();
            ModalDialogs.Run(() =>
            {
                var packager = new FormHtmlFilesPackager();
                packager.Show();
                Func<string, object> field = name => typeof(FormHtmlFilesPackager).GetField(name, Private).GetValue(packager);
                ((Control)field("txtSourceFolder")).Text = src;
                ((Control)field("txtSavePath")).Text = ehf;
                typeof(FormHtmlFilesPackager).GetMethod("btnRefresh_Click", Private).Invoke(packager, new object[] { packager, EventArgs.Empty });
                tick(packager, (CheckBox[])field("CBox"));
                dialogs.During(() => typeof(FormHtmlFilesPackager).GetMethod("btnApply_Click", Private).Invoke(packager, new object[] { packager, EventArgs.Empty }));
                packager.Close();
            });
            return dialogs.Closed;
        }

        [Fact]
        public void ApplyPacksCheckedFilesIntoEhf()
        {
            string dir = Path.Combine(Path.GetTempPath(), "packager-" + Guid.NewGuid().ToString("N"));
            string src = Path.Combine(dir, "src");
            Directory.CreateDirectory(src);
            File.WriteAllText(Path.Combine(src, "index.htm"), "<html><body>index</body></html>");
            File.WriteAllText(Path.Combine(src, "main.js"), string.Concat(Enumerable.Repeat("var a = 1;\n", 50)));
            // The user's own compressed copy of main.js, packed as it is and kept.
            byte[] userGz = Encoding.ASCII.GetBytes("the user's main.js.gz");
            File.WriteAllBytes(Path.Combine(src, "main.js.gz"), userGz);
            string ehf = Path.Combine(dir, "out.ehf");
            string[] names = Directory.GetFiles(src).Select(Path.GetFileName).ToArray();
            try
            {
                Assert.Single(Pack(src, ehf, (packager, boxes) => boxes[1].Checked = boxes[2].Checked = boxes[3].Checked = true));

                // Header: "HML" and the version, header length, flags (1: gzip), 3 reserved, file
                // count; per file a 16-byte name and a 4-byte size; the header's byte sum; the data's
                // byte sum; the data.
                byte[] file = File.ReadAllBytes(ehf);
                int header = BitConverter.ToUInt16(file, 4);
                Assert.Equal("HMLA", Encoding.ASCII.GetString(file, 0, 4));
                Assert.Equal(12 + 3 * 20, header);
                Assert.Equal(1, file[6]);
                Assert.Equal(3, BitConverter.ToUInt16(file, 10));
                Assert.Equal(Sum(file, 0, header), BitConverter.ToInt32(file, header));
                int data = header + 8;
                Assert.Equal(Sum(file, data, file.Length - data), BitConverter.ToInt32(file, header + 4));
                for (int i = 0, at = data; i < 3; i++)
                {
                    string name = Encoding.ASCII.GetString(file, 12 + 20 * i, 16).TrimEnd('\0');
                    int size = BitConverter.ToInt32(file, 12 + 20 * i + 16);
                    var unzipped = new MemoryStream();
                    using (var gzip = new GZipStream(new MemoryStream(file, at, size), CompressionMode.Decompress))
                        gzip.CopyTo(unzipped);
                    Assert.Equal(names[i], name);
                    Assert.Equal(File.ReadAllBytes(Path.Combine(src, name)), unzipped.ToArray());
                    at += size;
                    Assert.Equal(i == 2, at == file.Length);
                }
                Assert.Equal(names, Directory.GetFiles(src).Select(Path.GetFileName).ToArray());
                Assert.Equal(userGz, File.ReadAllBytes(Path.Combine(src, "main.js.gz")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SelectAllPacksAFolderOfMoreThan255Files()
        {
            string dir = Path.Combine(Path.GetTempPath(), "packager-" + Guid.NewGuid().ToString("N"));
            string src = Path.Combine(dir, "src");
            Directory.CreateDirectory(src);
            for (int i = 0; i < 300; i++)
                File.WriteAllText(Path.Combine(src, "f" + i.ToString("D3") + ".txt"), "file " + i);
            string ehf = Path.Combine(dir, "out.ehf");
            try
            {
                Assert.Single(Pack(src, ehf, (packager, boxes) =>
                {
                    boxes[0].Checked = true;
                    typeof(FormHtmlFilesPackager).GetMethod("CheckBox_Click", Private).Invoke(packager, new object[] { boxes[0], EventArgs.Empty });
                }));
                Assert.Equal(300, BitConverter.ToUInt16(File.ReadAllBytes(ehf), 10));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
