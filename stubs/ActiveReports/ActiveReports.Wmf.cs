// Stand-in for the reporting library: a page written as a Windows metafile (.wmf, with the placeable
// header), since Mono's System.Drawing records metafiles without writing them and cannot add metafile
// comments. The comment bytes go first, as an MFCOMMENT escape record; then the page's texts and lines.
namespace DataDynamics.ActiveReports.Document
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;

	public partial class Page
	{
		/// <summary>Writes the page to a .wmf file whose first record is the given metafile comment.</summary>
		public void SaveWmf(string fileName, byte[] comment)
		{
			// logical units per inch, as many as a 16-bit coordinate allows for the page
			int unitsPerInch = (int)Math.Min(1440, 32000 / Math.Max(1, Math.Max(Width, Height)));
			List<byte[]> records = new List<byte[]>();
			records.Add(Record(0x0103, 8));                                         // SETMAPMODE anisotropic
			records.Add(Record(0x020B, 0, 0));                                      // SETWINDOWORG
			records.Add(Record(0x020C, (int)(Height * unitsPerInch), (int)(Width * unitsPerInch))); // SETWINDOWEXT
			if (comment != null)
				records.Add(Record(0x0626, Words(BitConverter.GetBytes((ushort)15), BitConverter.GetBytes((ushort)comment.Length), comment))); // ESCAPE MFCOMMENT
			records.Add(Record(0x0102, 1));                                         // SETBKMODE transparent
			records.Add(Record(0x012E, 0));                                         // SETTEXTALIGN top left
			Encoding ansi = Encoding.GetEncoding("iso-8859-1");
			foreach (PageItem item in m_Items)
			{
				int x = (int)(item.Left * unitsPerInch), y = (int)(item.Top * unitsPerInch);
				if (item.Kind == "Line")
				{
					records.Add(Record(0x0214, y, x));                              // MOVETO
					records.Add(Record(0x0213, (int)((item.Top + item.Height) * unitsPerInch), (int)((item.Left + item.Width) * unitsPerInch))); // LINETO
				}
				else if (item.Kind == "Text" && !string.IsNullOrEmpty(item.Text))
				{
					byte[] face = new byte[32];
					byte[] name = ansi.GetBytes(item.FontName ?? "Arial");
					Array.Copy(name, face, Math.Min(31, name.Length));
					byte[] logFont = new byte[18];
					BitConverter.GetBytes((short)-(item.FontSize / 72F * unitsPerInch)).CopyTo(logFont, 0);
					BitConverter.GetBytes((short)((item.FontStyle & System.Drawing.FontStyle.Bold) != 0 ? 700 : 400)).CopyTo(logFont, 8);
					logFont[10] = (byte)((item.FontStyle & System.Drawing.FontStyle.Italic) != 0 ? 1 : 0);
					logFont[11] = (byte)((item.FontStyle & System.Drawing.FontStyle.Underline) != 0 ? 1 : 0);
					records.Add(Record(0x02FB, Words(logFont, face)));              // CREATEFONTINDIRECT (object 0)
					records.Add(Record(0x012D, 0));                                 // SELECTOBJECT
					byte[] text = ansi.GetBytes(item.Text);
					List<short> words = new List<short>(Words(BitConverter.GetBytes((short)text.Length), text));
					words.Add((short)y);
					words.Add((short)x);
					records.Add(Record(0x0521, words.ToArray()));                   // TEXTOUT
					records.Add(Record(0x01F0, 0));                                 // DELETEOBJECT
				}
			}
			records.Add(Record(0x0000));                                            // EOF
			int totalWords = 9, maxRecord = 0;
			foreach (byte[] r in records) { totalWords += r.Length / 2; maxRecord = Math.Max(maxRecord, r.Length / 2); }
			using (BinaryWriter w = new BinaryWriter(File.Create(fileName)))
			{
				short[] placeable = { unchecked((short)0xCDD7), unchecked((short)0x9AC6), 0, 0, 0,
					(short)(Width * unitsPerInch), (short)(Height * unitsPerInch), (short)unitsPerInch, 0, 0 };
				short checksum = 0;
				foreach (short s in placeable) { w.Write(s); checksum ^= s; }
				w.Write(checksum);
				w.Write((ushort)1); w.Write((ushort)9); w.Write((ushort)0x0300);        // header: memory, 9 words, version 3
				w.Write(totalWords); w.Write((ushort)1); w.Write(maxRecord); w.Write((ushort)0);
				foreach (byte[] r in records) w.Write(r);
			}
		}

		/// <summary>The bytes joined and read as 16-bit words, padded to an even length.</summary>
		static short[] Words(params byte[][] parts)
		{
			List<byte> bytes = new List<byte>();
			foreach (byte[] p in parts) bytes.AddRange(p);
			if (bytes.Count % 2 == 1) bytes.Add(0);
			byte[] all = bytes.ToArray();
			short[] words = new short[all.Length / 2];
			for (int i = 0; i < words.Length; i++) words[i] = BitConverter.ToInt16(all, 2 * i);
			return words;
		}

		static byte[] Record(int function, params int[] parameters)
		{
			short[] words = new short[parameters.Length];
			for (int i = 0; i < words.Length; i++) words[i] = (short)parameters[i];
			return Record(function, words);
		}

		static byte[] Record(int function, short[] parameters)
		{
			MemoryStream m = new MemoryStream();
			BinaryWriter w = new BinaryWriter(m);
			w.Write(3 + parameters.Length);
			w.Write((ushort)function);
			foreach (short p in parameters) w.Write(p);
			return m.ToArray();
		}
	}
}
