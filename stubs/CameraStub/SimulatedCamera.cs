/*
 * Stand-in for a USB-attached Pentax camera: a simulated K-5 with a PENTAX-F 50mm F1.4 lens.
 *
 * The program uses it instead of the real camera when the environment variable
 * PK_TETHER_CAMERA names the path of this assembly (CameraStub.dll); the controller then loads
 * the class in it that implements DslrControl.IScsiTransport. It answers the vendor SCSI
 * commands (opcode 0xF0) that src/Dslr.cs sends, meters a fixed scene, draws its
 * pictures with System.Drawing and keeps settings and pictures while the program runs.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using DslrControl;
using PK_Tether;

namespace CameraStub
{
	public class SimulatedCamera : IScsiTransport
	{
		const int Done = 0x01, NotAvailable = 0x81, Rejected = 0x82, Illegal = 0x83;
		const int BufferCount = 16, SegmentSize = 200000, BaseAddress = 0x10000000, ShotIntervalMs = 300;
		const int Width = 480, Height = 320, RowsPerStrip = 32;
		// Status exposure code for each mode in the userExposureMode order that [18 01] takes.
		static readonly int[] exposureCodes = { 3, 0, 15, 4, 5, 13, 8, 9, 16 };
		// Status quality code for 1..4 stars (see kCamera.correctJpegQuality4Stars).
		static readonly int[] qualityCodes = { 2, 1, 0, 3 };
		// Encoder quality for the select types 2..5 (JPEG 4..1 stars).
		static readonly long[] encoderQuality = { 95, 85, 70, 50 };
		// JPEG width for the resolution indices 16M, 10M, 6M, 2M; the height keeps 3:2.
		static readonly int[] jpegWidths = { 480, 384, 288, 192 };
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;
		// The scene is as bright as the power-on exposure (F5.6 1/125s ISO 200) needs.
		static readonly double sceneEv = Ev(5.6, 1.0 / 125, 200);

		readonly object gate = new object();
		readonly K5Camera k5 = new K5Camera();
		readonly Stopwatch clock = Stopwatch.StartNew();
		readonly byte[] args = new byte[1024];
		readonly byte[] settings = new byte[512];
		int[] a = new int[0];
		byte[] result = new byte[0];
		int resultCode = Done;
		bool resultReady;

		int exposureMode = 0, avNom = 56, avDenom = 10, tvNom = 1, tvDenom = 125, evNom = 0, evDenom = 10;
		int isoManual = 200, isoAutoMin = 100, isoAutoMax = 3200, flashMode = 0, flashComp = 0;
		int whiteBalance = 0, driveMode = 0, bracketing = 0, bracketingValue = 0, focused = 0;
		int imageFormat = 0, jpegResolution = 0, jpegQuality = 3, rawFormat = 0;
		// GM/BA adjustment for each white balance mode and the temperature of the Kelvin modes 12..14.
		readonly int[] wbGM = Enumerable.Repeat(7, 17).ToArray(), wbBA = Enumerable.Repeat(7, 17).ToArray();
		readonly int[] kelvin = { 5500, 5500, 5500 };
		bool debugMode, continuous, bulbOpen;
		long nextShotMs, bulbStartMs;

		readonly Shot[] buffers = new Shot[BufferCount];
		int frame;
		byte[] selected;
		int segment, downloadOffset, downloadLength;

		/// <summary>A picture in a buffer: its pixels and the exposure it was taken with.</summary>
		sealed class Shot
		{
			public Bitmap Pixels;
			public DateTime Time;
			public int Frame, Av, TvNom, TvDenom, Iso;
		}

		/// <summary>A TIFF directory entry: tag, field type, count and the value bytes, little-endian.</summary>
		sealed class Tag
		{
			public int Id, Type, Count;
			public byte[] Data;

			Tag(int id, int type, int count, byte[] data)
			{
				Id = id;
				Type = type;
				Count = count;
				Data = data;
			}

			public static Tag Bytes(int id, params int[] v)
			{
				return new Tag(id, 1, v.Length, Le(1, v));
			}

			public static Tag Ascii(int id, string s)
			{
				return new Tag(id, 2, s.Length + 1, Encoding.ASCII.GetBytes(s + "\0"));
			}

			public static Tag Short(int id, params int[] v)
			{
				return new Tag(id, 3, v.Length, Le(2, v));
			}

			public static Tag Long(int id, params int[] v)
			{
				return new Tag(id, 4, v.Length, Le(4, v));
			}

			public static Tag Rational(int id, int nom, int denom)
			{
				return new Tag(id, 5, 1, Le(4, nom, denom));
			}
		}

		/// <summary>A command got fewer arguments than it takes (answered 0x83).</summary>
		sealed class MissingArgument : Exception
		{
		}

		/// <summary>True after [23 06](3, 1, 1, 0, 0), false after (3, 0, 0, 0, 0).</summary>
		public bool DebugMode
		{
			get
			{
				return debugMode;
			}
		}

		public bool Open()
		{
			return true;
		}

		public void Close()
		{
		}

		public void Exchange(byte[] cdb, byte[] data, bool toDevice)
		{
			lock (gate)
			{
				Tick();
				int o = cdb[2] | cdb[3] << 8, n = cdb[4] | cdb[5] << 8, count;
				if (cdb[0] != 0xF0)
				{
					return;
				}
				switch (cdb[1])
				{
					case 0x4F: // arguments
						count = Math.Min(Math.Min(n, data.Length), args.Length - o);
						if (count > 0)
						{
							Array.Copy(data, 0, args, o, count);
						}
						break;
					case 0x24: // run command [c0 c1] with n bytes of arguments
						Run(cdb[2] << 8 | cdb[3], n / 4);
						break;
					case 0x26: // command status
						Array.Clear(data, 0, data.Length);
						Le(4, result.Length).CopyTo(data, 0);
						data[6] = (byte)(resultReady ? 1 : 0);
						data[7] = (byte)resultCode;
						break;
					case 0x49: // result bytes
						count = Math.Min(Math.Min(n, data.Length), result.Length - o);
						if (count > 0)
						{
							Array.Copy(result, o, data, 0, count);
						}
						break;
				}
			}
		}

		void Run(int command, int argc)
		{
			a = new int[Math.Min(argc, args.Length / 4)];
			for (int i = 0; i < a.Length; i++)
			{
				a[i] = args[4 * i] << 24 | args[4 * i + 1] << 16 | args[4 * i + 2] << 8 | args[4 * i + 3];
			}
			result = new byte[0];
			try
			{
				resultCode = Command(command);
			}
			catch (MissingArgument)
			{
				resultCode = Illegal;
			}
			if (resultCode != Done)
			{
				result = new byte[0];
			}
			resultReady = true;
		}

		int A(int i)
		{
			if (i >= a.Length)
			{
				throw new MissingArgument();
			}
			return a[i];
		}

		int Command(int command)
		{
			switch (command)
			{
				case 0x0004: Reply(kCamera.PSLR_ID1_K5, 0x12962); return Done;
				case 0x100A: A(0); return Done;
				case 0x0008: result = Status(); return Done;
				case 0x2009:
					if (!In(A(0), 0, settings.Length - 1))
					{
						return Illegal;
					}
					Reply(settings[A(0)]);
					return Done;
				case 0x1801:
					if (!In(A(1), 0, exposureCodes.Length - 1))
					{
						return Illegal;
					}
					exposureMode = exposureCodes[A(1)];
					return Done;
				case 0x1804: return Set(ref flashMode, A(0), 0, 8);
				case 0x1810: return Set(ref whiteBalance, A(0), 0, 16);
				case 0x1811:
					if (!In(A(0), 0, 16) || !In(A(1), 0, 14) || !In(A(2), 0, 14))
					{
						return Illegal;
					}
					wbGM[A(0)] = A(1);
					wbBA[A(0)] = A(2);
					return Done;
				case 0x181B:
					if (!In(A(0), 12, 14) || !In(A(1), 2500, 10000))
					{
						return Illegal;
					}
					kelvin[A(0) - 12] = A(1);
					return Done;
				case 0x1812: return Set(ref imageFormat, A(1), 0, 2);
				case 0x1813:
					if (!In(A(1), 1, 4))
					{
						return Illegal;
					}
					jpegQuality = qualityCodes[A(1) - 1];
					return Done;
				case 0x1814:
					return Set(ref jpegResolution, Array.IndexOf(Enumerable.Range(0, 4).Select(i => k5.jpegResolution(i)).ToArray(), A(1) + "M"), 0, 3);
				case 0x181F: return Set(ref rawFormat, A(1), 0, 1);
				case 0x1815:
					if ((A(0) != 0 && !IsIso(A(0))) || !IsIso(A(1)) || !IsIso(A(2)) || A(1) > A(2))
					{
						return Illegal;
					}
					isoManual = A(0);
					isoAutoMin = A(1);
					isoAutoMax = A(2);
					return Done;
				case 0x1816:
					if (!IsShutter(A(0), A(1)))
					{
						return Illegal;
					}
					tvNom = A(0);
					tvDenom = A(1);
					return Done;
				case 0x1817:
					if (!InTenths(A(0), A(1), 14, 220))
					{
						return Illegal;
					}
					avNom = A(0);
					avDenom = A(1);
					return Done;
				case 0x1818:
					if (!InTenths(A(0), A(1), -50, 50))
					{
						return Illegal;
					}
					evNom = A(0);
					evDenom = A(1);
					return Done;
				case 0x181A:
					if (!InTenths(A(0), A(1), -20, 10))
					{
						return Illegal;
					}
					flashComp = A(0) * 256 / A(1);
					return Done;
				case 0x181C:
					bracketing = 0;
					return Set(ref driveMode, A(0), 0, 12);
				case 0x181D:
					if (A(0) == 0)
					{
						bracketing = 0;
						return Done;
					}
					if (A(0) != 1 || !InTenths(A(1), A(2), 1, 50) || (A(3) != 3 && A(3) != 5))
					{
						return Illegal;
					}
					bracketing = 1;
					bracketingValue = A(1) * 10 / A(2);
					driveMode = 0;
					return Done;
				case 0x1005:
					if (!In(A(0), 1, 2))
					{
						return Illegal;
					}
					focused = 1;
					// With the bulb open a full press takes no picture; [10 0D](0) takes it.
					return A(0) == 1 || bulbOpen || Shoot(null) ? Done : Rejected;
				case 0x1007: Green(); return Done;
				case 0x100C:
					continuous = !continuous;
					if (continuous)
					{
						Shoot(null);
						nextShotMs = clock.ElapsedMilliseconds + ShotIntervalMs;
					}
					return Done;
				case 0x100D: return Bulb(A(0));
				case 0x0200: Reply(Mask()); return Done;
				case 0x0201: return Select(A(0), A(1), A(2));
				case 0x0400:
					if (selected == null)
					{
						return Illegal;
					}
					int start = segment * SegmentSize;
					Reply(1, start + SegmentSize >= selected.Length ? 2 : 1, BaseAddress + start, Math.Min(SegmentSize, selected.Length - start));
					return Done;
				case 0x0401:
					A(0);
					if (selected == null || (segment + 1) * SegmentSize >= selected.Length)
					{
						return Illegal;
					}
					segment++;
					return Done;
				case 0x0600: return Prepare(A(0) - BaseAddress, A(1));
				case 0x0602:
					if (downloadLength == 0)
					{
						return Illegal;
					}
					result = new byte[downloadLength];
					Array.Copy(selected, downloadOffset, result, 0, downloadLength);
					return Done;
				case 0x0203:
					if (!In(A(0), 0, BufferCount - 1) || buffers[A(0)] == null)
					{
						return Illegal;
					}
					buffers[A(0)].Pixels.Dispose();
					buffers[A(0)] = null;
					return Done;
				case 0x2306:
					if (A(0) != 3 || !In(A(1), 0, 1) || A(2) != A(1) || A(3) != 0 || A(4) != 0)
					{
						return Illegal;
					}
					debugMode = A(1) == 1;
					return Done;
				default:
					return NotAvailable;
			}
		}

		/// <summary>The 456-byte status block at the offsets K5Camera.parseStatusData reads.</summary>
		byte[] Status()
		{
			// Left 0: operation state (15), JPEG image mode, saturation, sharpness, contrast and
			// colour profile (144..160), AE mode multi (188), AF point auto 5 (196), mirror/SR (224),
			// hue (252), exposure lock (316).
			byte[] s = new byte[456];
			int mask = Mask(), iso = CurrentIso();
			s[30] = (byte)(mask >> 8);
			s[31] = (byte)mask;
			int[] fields = {
				36, 1, 40, flashMode, 44, flashComp, 68, evNom, 72, evDenom, 76, bracketing, 80, bracketingValue,
				92, driveMode, 104, isoManual, 108, isoAutoMin, 112, isoAutoMax, 116, whiteBalance,
				120, wbGM[whiteBalance], 124, wbBA[whiteBalance], 128, imageFormat, 132, jpegResolution,
				136, jpegQuality, 140, rawFormat, 164, 1, 168, 1, 180, exposureMode, 192, 1,
				248, kelvin[In(whiteBalance, 12, 14) ? whiteBalance - 12 : 0],
				268, tvNom, 272, tvDenom, 276, avNom, 280, avDenom, 308, iso,
				324, 14, 328, 10, 332, 220, 336, 10,
				348, (int)Math.Round(10 * Meter((double)tvNom / tvDenom, iso)), 356, focused,
				400, 3, 412, 0x20, 416, 50, 420, 1 };
			for (int i = 0; i < fields.Length; i += 2)
			{
				Be(fields[i + 1]).CopyTo(s, fields[i]);
			}
			return s;
		}

		/// <summary>Exposure value at ISO 100 that aperture, time and ISO are right for.</summary>
		static double Ev(double f, double seconds, int iso)
		{
			return Math.Log(f * f / seconds, 2) - Math.Log(iso / 100.0, 2);
		}

		/// <summary>Over (+) or under (-) exposure of the scene in stops.</summary>
		double Meter(double seconds, int iso)
		{
			return sceneEv - Ev((double)avNom / avDenom, seconds, iso);
		}

		/// <summary>The manual ISO, or in auto the one in the auto range that meters closest to 0.</summary>
		int CurrentIso()
		{
			if (isoManual != 0)
			{
				return isoManual;
			}
			return k5.allIsoTab_1_3ev.Where(v => In(v, isoAutoMin, isoAutoMax))
				.OrderBy(v => Math.Abs(Meter((double)tvNom / tvDenom, v))).DefaultIfEmpty(isoAutoMin).First();
		}

		bool IsIso(int v)
		{
			return In(v, 80, 51200) && (k5.allIsoTab_1_3ev.Contains(v) || k5.allIsoTab_1_2ev.Contains(v) || k5.allIsoTab_1ev.Contains(v));
		}

		/// <summary>1/denom from the denominator tables, or nom/10 (or nom/1) from the numerator tables.</summary>
		bool IsShutter(int nom, int denom)
		{
			return (nom == 1 && (k5.shutterDenomTab_1_3ev.Contains(denom) || k5.shutterDenomTab_1_2ev.Contains(denom)))
				|| ((denom == 10 || denom == 1) && (k5.shutterNomTab_1_3ev.Contains(nom * 10 / denom) || k5.shutterNomTab_1_2ev.Contains(nom * 10 / denom)));
		}

		void Green()
		{
			evNom = 0;
			evDenom = 10;
			avNom = 56;
			avDenom = 10;
			tvNom = 1;
			tvDenom = 125;
			isoManual = 0;
			isoAutoMin = 100;
			isoAutoMax = 3200;
			flashComp = 0;
		}

		/// <summary>Continuous shooting: the shots due since the last exchange, every 300 ms.</summary>
		void Tick()
		{
			long now = clock.ElapsedMilliseconds;
			while (continuous && now >= nextShotMs)
			{
				if (!Shoot(null))
				{
					// All buffers are full: no burst of shots once one is freed.
					nextShotMs = now + ShotIntervalMs;
					break;
				}
				nextShotMs += ShotIntervalMs;
			}
		}

		int Bulb(int on)
		{
			long now = clock.ElapsedMilliseconds;
			if (on == 1)
			{
				if (exposureMode != (int)DslrControl.exposureMode.Bulb || Mask() == (1 << BufferCount) - 1)
				{
					return Rejected;
				}
				bulbOpen = true;
				bulbStartMs = now;
				return Done;
			}
			if (on != 0)
			{
				return Illegal;
			}
			if (!bulbOpen)
			{
				return Done;
			}
			bulbOpen = false;
			return Shoot((now - bulbStartMs) / 1000.0) ? Done : Rejected;
		}

		/// <summary>Takes a picture into the lowest free buffer; false when all are full.</summary>
		bool Shoot(double? bulbSeconds)
		{
			int b = Array.IndexOf(buffers, null);
			if (b < 0)
			{
				return false;
			}
			Shot s = new Shot();
			s.Time = DateTime.Now;
			s.Frame = ++frame;
			s.Av = avNom * 10 / avDenom;
			s.Iso = CurrentIso();
			double seconds = bulbSeconds ?? (double)tvNom / tvDenom;
			int g = Gcd(tvNom, tvDenom);
			s.TvNom = bulbSeconds.HasValue ? Math.Max(1, (int)Math.Round(seconds)) : tvNom / g;
			s.TvDenom = bulbSeconds.HasValue ? 1 : tvDenom / g;
			s.Pixels = Draw(s, Meter(seconds, s.Iso));
			buffers[b] = s;
			return true;
		}

		/// <summary>A colour gradient as bright as the exposure makes it, with frame and exposure on it.</summary>
		static Bitmap Draw(Shot s, double stops)
		{
			double gain = Math.Pow(2, Math.Max(-5, Math.Min(5, stops)));
			string tv = s.TvDenom == 1 ? s.TvNom + "s" : s.TvNom == 1 ? "1/" + s.TvDenom + "s" : ((double)s.TvNom / s.TvDenom).ToString("0.#", inv) + "s";
			string[] lines = {
				"IMGP" + s.Frame.ToString("0000"),
				"F" + (s.Av / 10.0).ToString("0.#", inv) + " " + tv + " ISO " + s.Iso,
				s.Time.ToString("yyyy-MM-dd HH:mm:ss", inv) };
			Bitmap bmp = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(bmp))
			using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, Width, Height), Lit(gain, 30, 60, 130), Lit(gain, 210, 140, 60), 35f))
			using (Font font = new Font(FontFamily.GenericSansSerif, 22, FontStyle.Bold))
			{
				g.FillRectangle(brush, 0, 0, Width, Height);
				for (int i = 0; i < lines.Length; i++)
				{
					g.DrawString(lines[i], font, Brushes.Black, 22, 22 + 44 * i);
					g.DrawString(lines[i], font, Brushes.White, 20, 20 + 44 * i);
				}
			}
			return bmp;
		}

		static Color Lit(double gain, int r, int g, int b)
		{
			return Color.FromArgb((int)Math.Min(255, r * gain), (int)Math.Min(255, g * gain), (int)Math.Min(255, b * gain));
		}

		int Select(int buffer, int type, int resolution)
		{
			if (!In(buffer, 0, BufferCount - 1) || buffers[buffer] == null || !(In(type, 0, 5) || type == 8 || type == 9))
			{
				return Illegal;
			}
			Shot s = buffers[buffer];
			int w = In(resolution, 0, 3) ? jpegWidths[resolution] : Width;
			if (type <= 1)
			{
				selected = Tiff(s, type == 1);
			}
			else if (type <= 5)
			{
				selected = Jpeg(s, w, w * 2 / 3, encoderQuality[type - 2]);
			}
			else
			{
				selected = type == 8 ? Jpeg(s, 240, 160, 85) : Jpeg(s, 160, 106, 75);
			}
			segment = 0;
			downloadLength = 0;
			return Done;
		}

		/// <summary>[06 00]: the bytes at offset (from BaseAddress) must lie within one segment.</summary>
		int Prepare(int offset, int length)
		{
			if (selected == null || length <= 0 || offset < 0 || offset + length > selected.Length
				|| offset / SegmentSize != (offset + length - 1) / SegmentSize)
			{
				return Illegal;
			}
			downloadOffset = offset;
			downloadLength = length;
			return Done;
		}

		/// <summary>A JPEG of the picture with the EXIF block inserted right after SOI.</summary>
		static byte[] Jpeg(Shot s, int w, int h, long quality)
		{
			ImageCodecInfo codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
			using (Bitmap scaled = new Bitmap(s.Pixels, w, h))
			using (EncoderParameters p = new EncoderParameters(1))
			using (MemoryStream m = new MemoryStream())
			{
				p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
				scaled.Save(m, codec, p);
				byte[] jpeg = m.ToArray();
				return Concat(jpeg.Take(2).ToArray(), Exif(s), jpeg.Skip(2).ToArray());
			}
		}

		/// <summary>
		/// APP1 "Exif" with a little-endian TIFF: the Exif IFD (ExposureTime, FNumber) at 8, then
		/// IFD0 (Orientation, DateTime, Exif IFD pointer).
		/// </summary>
		static byte[] Exif(Shot s)
		{
			byte[] exifIfd = Ifd(8, Tag.Rational(33434, s.TvNom, s.TvDenom), Tag.Rational(33437, s.Av, 10));
			byte[] ifd0 = Ifd(8 + exifIfd.Length, Tag.Short(274, 1), Tag.Ascii(306, s.Time.ToString("yyyy:MM:dd HH:mm:ss", inv)), Tag.Long(34665, 8));
			byte[] tiff = Concat(TiffHeader(8 + exifIfd.Length), exifIfd, ifd0);
			int length = 2 + 6 + tiff.Length;
			return Concat(new byte[] { 0xFF, 0xE1, (byte)(length >> 8), (byte)length }, Encoding.ASCII.GetBytes("Exif\0\0"), tiff);
		}

		/// <summary>Uncompressed baseline TIFF, RGB 8-bit in strips; the DNG adds DNGVersion 1.4.0.0.</summary>
		static byte[] Tiff(Shot s, bool dng)
		{
			byte[] rgb = Rgb(s.Pixels);
			int stripBytes = Width * 3 * RowsPerStrip, strips = (rgb.Length + stripBytes - 1) / stripBytes;
			int[] offsets = new int[strips], counts = new int[strips];
			for (int i = 0; i < strips; i++)
			{
				offsets[i] = 8 + i * stripBytes;
				counts[i] = Math.Min(stripBytes, rgb.Length - i * stripBytes);
			}
			Tag[] tags = {
				Tag.Long(254, 0), Tag.Long(256, Width), Tag.Long(257, Height), Tag.Short(258, 8, 8, 8), Tag.Short(259, 1),
				Tag.Short(262, 2), Tag.Ascii(271, "PENTAX"), Tag.Ascii(272, "K-5"), Tag.Long(273, offsets), Tag.Short(274, 1),
				Tag.Short(277, 3), Tag.Long(278, RowsPerStrip), Tag.Long(279, counts), Tag.Rational(282, 72, 1),
				Tag.Rational(283, 72, 1), Tag.Short(284, 1), Tag.Short(296, 2), Tag.Ascii(306, s.Time.ToString("yyyy:MM:dd HH:mm:ss", inv)),
				Tag.Bytes(50706, 1, 4, 0, 0) };
			return Concat(TiffHeader(8 + rgb.Length), rgb, Ifd(8 + rgb.Length, dng ? tags : tags.Take(tags.Length - 1).ToArray()));
		}

		static byte[] Rgb(Bitmap b)
		{
			BitmapData d = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			byte[] row = new byte[b.Width * 3], rgb = new byte[row.Length * b.Height];
			for (int y = 0; y < b.Height; y++)
			{
				Marshal.Copy(new IntPtr(d.Scan0.ToInt64() + (long)y * d.Stride), row, 0, row.Length);
				for (int x = 0; x < row.Length; x += 3) // BGR in memory
				{
					rgb[y * row.Length + x] = row[x + 2];
					rgb[y * row.Length + x + 1] = row[x + 1];
					rgb[y * row.Length + x + 2] = row[x];
				}
			}
			b.UnlockBits(d);
			return rgb;
		}

		static byte[] TiffHeader(int firstIfd)
		{
			return Concat(new byte[] { (byte)'I', (byte)'I', 42, 0 }, Le(4, firstIfd));
		}

		/// <summary>An IFD placed at offset 'at' of the TIFF, values over 4 bytes right after it.</summary>
		static byte[] Ifd(int at, params Tag[] tags)
		{
			using (MemoryStream m = new MemoryStream())
			using (MemoryStream extra = new MemoryStream())
			{
				int extraAt = at + 2 + 12 * tags.Length + 4;
				Write(m, Le(2, tags.Length));
				foreach (Tag t in tags)
				{
					Write(m, Le(2, t.Id, t.Type));
					Write(m, Le(4, t.Count));
					if (t.Data.Length <= 4)
					{
						Write(m, t.Data.Concat(new byte[4 - t.Data.Length]).ToArray());
					}
					else
					{
						Write(m, Le(4, extraAt + (int)extra.Length));
						Write(extra, t.Data);
						if (extra.Length % 2 == 1)
						{
							extra.WriteByte(0);
						}
					}
				}
				Write(m, Le(4, 0));
				extra.WriteTo(m);
				return m.ToArray();
			}
		}

		void Reply(params int[] values)
		{
			result = values.SelectMany(Be).ToArray();
		}

		int Set(ref int field, int value, int min, int max)
		{
			if (!In(value, min, max))
			{
				return Illegal;
			}
			field = value;
			return Done;
		}

		int Mask()
		{
			int mask = 0;
			for (int i = 0; i < BufferCount; i++)
			{
				mask |= buffers[i] != null ? 1 << i : 0;
			}
			return mask;
		}

		static bool In(int v, int min, int max)
		{
			return v >= min && v <= max;
		}

		/// <summary>nom/denom lies within min..max tenths.</summary>
		static bool InTenths(int nom, int denom, int min, int max)
		{
			return denom > 0 && (long)nom * 10 >= (long)min * denom && (long)nom * 10 <= (long)max * denom;
		}

		static int Gcd(int x, int y)
		{
			return y == 0 ? Math.Max(1, Math.Abs(x)) : Gcd(y, x % y);
		}

		/// <summary>Each value as 'size' little-endian bytes.</summary>
		static byte[] Le(int size, params int[] values)
		{
			byte[] b = new byte[size * values.Length];
			for (int i = 0; i < b.Length; i++)
			{
				b[i] = (byte)(values[i / size] >> 8 * (i % size));
			}
			return b;
		}

		/// <summary>A 32-bit value in the K-5's byte order, big-endian.</summary>
		static byte[] Be(int value)
		{
			return Le(4, value).Reverse().ToArray();
		}

		static byte[] Concat(params byte[][] parts)
		{
			using (MemoryStream m = new MemoryStream())
			{
				foreach (byte[] p in parts)
				{
					Write(m, p);
				}
				return m.ToArray();
			}
		}

		static void Write(Stream s, byte[] b)
		{
			s.Write(b, 0, b.Length);
		}
	}
}
