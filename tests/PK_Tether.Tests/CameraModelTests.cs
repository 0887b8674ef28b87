/*
 * Checks the per-model camera classes and the Dslr controller against a scripted SCSI transport
 * instead of hardware. FakeCamera keeps state between calls to Exchange: arguments sent in one
 * exchange are used by the next command, whose reply length, code and result bytes are then read
 * back by later exchanges. Connect points PK_TETHER_CAMERA at this assembly so that a new Dslr
 * loads FakeCamera, then runs the controller's communication loop on a background thread until it
 * reports a connection. The other tests call parseStatusData, the conversion methods and the lens
 * table directly, with no thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using DslrControl;
using Xunit;

namespace PK_Tether.Tests
{
	/// <summary>
	/// The stand-in for the controller rules: answers identity and status, refuses one command.
	/// The only IScsiTransport in this assembly, so PK_TETHER_CAMERA may name this assembly.
	/// </summary>
	public class FakeCamera : IScsiTransport
	{
		/// <summary>
		/// Id defaults to the K-5 identity; Refused is -1 so that no command code, which is always
		/// 0 to 0xFFFF, matches it.
		/// </summary>
		public int Id = kCamera.PSLR_ID1_K5, Refused = -1, RefusalCode;
		public bool LittleEndian, IsOpen;
		/// <summary>
		/// Returned whole when the status command (0x0008) runs; tests write words into it before
		/// connecting.
		/// </summary>
		public byte[] Status = new byte[456];
		public List<string> Commands = new List<string>();
		/// <summary>
		/// The pending argument bytes, the last command's result and its reply code. Exchanges must
		/// come in order: arguments, then the command, then the reply header, then reads of the
		/// result.
		/// </summary>
		byte[] args = new byte[0], result = new byte[0];
		int code;

		public bool Open() { return IsOpen = true; }

		public void Close() { IsOpen = false; }

		/// <summary>
		/// BitConverter gives the host's byte order, which is reversed unless LittleEndian is set;
		/// on a little-endian host Word(5) is 00-00-00-05 by default and 05-00-00-00 when
		/// LittleEndian is set.
		/// </summary>
		public byte[] Word(int v)
		{
			byte[] b = BitConverter.GetBytes(v);
			return LittleEndian ? b : b.Reverse().ToArray();
		}

		public void Exchange(byte[] cdb, byte[] data, bool toDevice)
		{
			// Exchange runs on the controller's thread while tests read Commands, so the tests
			// lock on the same object.
			lock (this)
			{
				// The command code is the big-endian pair cdb[2], cdb[3]; 0x18 and 0x1C give
				// 0x181C.
				int c = cdb[2] << 8 | cdb[3];
				if (cdb[1] == 0x4F)
					args = (byte[])data.Clone();
				else if (cdb[1] == 0x24)
				{
					// Records the code and the first cdb[4] argument bytes, for example "181C
					// 02-00-00-00".
					Commands.Add(c.ToString("X4") + " " + BitConverter.ToString(args, 0, cdb[4]));
					// Clears the arguments so a command sent without any records none.
					args = new byte[0];
					// The refused command replies with RefusalCode, any other with 1.
					code = c == Refused ? RefusalCode : 1;
					result = c == 0x0004 ? Word(Id) : c == 0x0008 ? Status : new byte[0];
				}
				else if (cdb[1] == 0x26)
				{
					// The reply header: the result length in BitConverter order in bytes 0 to 3,
					// then the fixed 1 and the reply code in bytes 6 and 7.
					BitConverter.GetBytes(result.Length).CopyTo(data, 0);
					data[6] = 1;
					data[7] = (byte)code;
				}
				else if (cdb[1] == 0x49)
					Array.Copy(result, cdb[2] | cdb[3] << 8, data, 0, data.Length);
			}
		}
	}

	public class CameraModelTests : IDisposable
	{
		/// <summary>
		/// Static is included because newCamera is called with no instance.
		/// </summary>
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
		/// <summary>
		/// The communication thread started by Connect; Dispose aborts it.
		/// </summary>
		Thread thread;

		public CameraModelTests()
		{
			// The shared program status is only created once and is then kept across tests.
			if (pk_tether.dslr == null)
				pk_tether.dslr = new Dslr(); // the K-7 presets the program's status
		}

		public void Dispose()
		{
			if (thread != null)
				thread.Abort();
		}

		static int[] Fields(status_t s)
		{
			return new[] { s.userMode, s.flashMode, s.flashCompensation, s.exposureCompensation.nom, s.exposureCompensation.denom,
				s.bracketingMode, s.bracketingValue, s.bracketingCount, s.driveMode, s.isoManual, s.isoAutoMin, s.isoAutoMax,
				s.whiteBalance, s.whiteBalanceAdjGM, s.whiteBalanceAdjBA, s.imageFormat, s.jpegResolution, s.jpegQuality, s.rawFormat,
				s.evSteps, s.isoSteps, s.exposureMode, s.AEMode, s.focusMode, s.afPoint, s.shakeReduction, s.whiteBalanceTemp, s.jpegHue,
				s.shutterSpeed.nom, s.shutterSpeed.denom, s.aperture.nom, s.aperture.denom, s.iso, s.exposureLock,
				s.lensMinAperture.nom, s.lensMaxAperture.nom, s.exposureMeterForManualMode, s.focused, s.lensID1, s.lensID2,
				s.focalLength.nom, s.focalLength.denom };
		}

		// Each model's parseStatusData reads its own layout. Every word of the block holds its offset,
		// so each field shows the offset it came from (a fixed value where the model has none; lensID1 keeps 4 bits).
		[Theory]
		[InlineData(typeof(K5Camera), 30, 31, new[] { 36, 40, 44, 68, 72, 76, 80, 0, 92, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140, 164, 168, 180, 188, 192, 196, 224, 248, 252, 268, 272, 276, 280, 308, 316, 324, 332, 348, 356, 0, 412, 416, 420 })]
		[InlineData(typeof(K7Camera), 30, 31, new[] { 36, 40, 44, 68, 72, 76, 80, 0, 92, 104, 108, 112, 116, 120, 124, 128, 132, 0, 140, 164, 168, 180, 188, 192, 196, 224, 248, 252, 268, 272, 276, 280, 308, 316, 324, 332, 348, 356, 8, 404, 408, 412 })]
		[InlineData(typeof(PentaxKxCamera), 30, 31, new[] { 36, 40, 44, 68, 72, 76, 80, 88, 92, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140, 164, 168, 180, 188, 192, 196, 0, 248, 252, 268, 272, 276, 280, 308, 316, 324, 332, 348, 356, 8, 404, 408, 412 })]
		[InlineData(typeof(PentaxKrCamera), 30, 31, new[] { 36, 40, 44, 68, 72, 76, 80, 0, 92, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140, 164, 168, 180, 188, 192, 196, 224, 248, 252, 268, 272, 276, 280, 308, 316, 324, 332, 348, 356, 12, 408, 412, 416 })]
		[InlineData(typeof(QCamera), 30, 31, new[] { 36, 40, 44, 68, 72, 76, 80, 88, 92, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140, 164, 168, 180, 188, 192, 196, 224, 248, 252, 268, 272, 276, 280, 308, 316, 324, 332, 348, 356, 8, 404, 408, 412 })]
		[InlineData(typeof(Camera645D), 30, 31, new[] { 36, 40, 44, 68, 72, 76, 80, 0, 92, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140, 164, 168, 180, 188, 192, 196, 224, 248, 252, 268, 272, 276, 280, 308, 316, 324, 332, 348, 356, 8, 404, 408, 412 })]
		[InlineData(typeof(K3Camera), 29, 28, new[] { 36, 40, 44, 68, 72, 76, 80, 0, 92, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140, 164, 168, 180, 188, 192, 196, 224, 248, 252, 268, 272, 276, 280, 308, 316, 324, 332, 348, 356, 0, 412, 416, 420 })]
		[InlineData(typeof(K10Camera), 22, 23, new[] { 28, 32, 36, 60, 64, 68, 72, 0, 84, 96, 100, 104, 108, 112, 116, 120, 124, 128, 132, 156, 160, 172, 180, 184, 188, 216, 240, 0, 244, 248, 252, 256, 284, 292, 300, 308, 324, 336, 12, 360, 364, 368 })]
		[InlineData(typeof(K20Camera), 22, 23, new[] { 28, 32, 36, 60, 64, 68, 72, 0, 84, 96, 100, 104, 108, 112, 116, 120, 124, 128, 132, 156, 160, 172, 180, 184, 188, 216, 240, 244, 264, 268, 272, 276, 304, 312, 320, 328, 344, 356, 0, 380, 384, 388 })]
		[InlineData(typeof(K200Camera), 22, 23, new[] { 28, 32, 36, 60, 64, 68, 72, 0, 84, 96, 100, 104, 108, 112, 116, 120, 124, 128, 132, 156, 160, 172, 180, 184, 188, 216, 240, 244, 260, 264, 268, 272, 300, 308, 316, 324, 340, 352, 12, 376, 380, 384 })]
		[InlineData(typeof(K2000Camera), 26, 27, new[] { 32, 36, 40, 64, 68, 72, 76, 0, 88, 100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 160, 164, 176, 184, 188, 192, 220, 244, 248, 264, 268, 272, 276, 304, 312, 320, 328, 344, 356, 0, 380, 384, 388 })]
		[InlineData(typeof(K100Camera), -1, 19, new[] { 0, 40, 0, 0, 10, 0, 0, 0, 0, 56, 60, 64, 100, 0, 0, 0, 0, 0, 0, 1, 0, 24, 36, 44, 0, 0, 0, 0, 128, 132, 136, 140, 168, 0, 184, 192, 208, 0, 0xEA, 0xEB, 244, 10 })]
		public void ParseStatusReadsTheModelsLayout(Type model, int bufmaskHigh, int bufmaskLow, int[] expected)
		{
			kCamera camera = (kCamera)Activator.CreateInstance(model);
			// The block is written in the byte order the model reads, little-endian only for the
			// K-3.
			FakeCamera order = new FakeCamera { LittleEndian = camera.isK3() };
			byte[] block = new byte[456];
			// Every 4-byte word holds its own offset, so a field that reads offset 36 gets the
			// value 36.
			for (int o = 0; o < block.Length; o += 4)
				order.Word(o).CopyTo(block, o);
			// K100 has no high bufmask byte, hence -1 and a plain 2 below; for other models the
			// bytes 1 and 2 combine to 0x102.
			if (bufmaskHigh >= 0)
				block[bufmaskHigh] = 1;
			block[bufmaskLow] = 2;
			status_t status = new status_t();
			camera.parseStatusData(ref status, block);
			Assert.Equal(expected, Fields(status));
			Assert.Equal(bufmaskHigh >= 0 ? 0x102 : 2, status.bufmask);
		}

		// Value<->list index through the model masks, table slices, exposure code folding, JPEG quality order.
		[Fact]
		public void KCameraConversions()
		{
			kCamera kx = new PentaxKxCamera(), k5 = new K5Camera();
			// Kx drive mode value 8 is list index 7, and back.
			Assert.Equal(7, kx.driveModeValueToIndex(8, 0));
			Assert.Equal(8, kx.driveModeIndexToValue(7, 0));
			// With second argument 3 the K-5 maps value 3 to index 2.
			Assert.Equal(2, k5.driveModeValueToIndex(3, 3));
			Assert.Equal(3, k5.driveModeIndexToValue(2, 3));
			Assert.Equal(10, kx.whiteBalanceValueToIndex(15));
			Assert.Equal(15, kx.whiteBalanceIndexToValue(10));
			Assert.Equal(4, k5.flashModeValueToIndex(8, 0));
			Assert.Equal(8, k5.flashModeIndexToValue(4, 0));
			Assert.Equal(1, k5.flashModeValueToIndex(6, 3));
			Assert.Equal(6, k5.flashModeIndexToValue(1, 3));
			Assert.Equal(0, k5.flashModeValueToIndex(0, 3));
			// The K-5 maps index 10 to value 9 when the second argument is 0.
			Assert.Equal(9, k5.flashModeIndexToValue(10, 0));
			// The slice is inclusive at both ends: 200 up to 6400 in whole-stop steps gives six
			// values.
			Assert.Equal(new[] { 200, 400, 800, 1600, 3200, 6400 }, k5.getPartTab(k5.allIsoTab_1ev, 200, 6400));
			// Exposure codes are folded: 6 gives 4, 7 and 10 both give 5, 11 gives 8, 12 gives 9,
			// while 0 and 13 keep their value.
			Assert.Equal(new[] { 0, 4, 5, 5, 8, 9, 13 }, new[] { 0, 6, 7, 10, 11, 12, 13 }.Select(k5.corectExposureValue));
			Assert.Equal(new[] { 1, 0, 3, 4, 6, 7, 5, 2, 8, 6 }, new[] { 0, 3, 4, 5, 8, 9, 13, 15, 16, 99 }.Select(k5.getUserModeForExposure));
			// With 0 the K-5 rotates each value up by one (3 wraps to 0); with 1 it turns the
			// index back, so the two calls invert each other.
			Assert.Equal(new[] { 1, 2, 3, 0 }, new[] { 0, 1, 2, 3 }.Select(v => k5.correctJpegQuality(v, 0)));
			Assert.Equal(new[] { 3, 0, 1, 2 }, new[] { 0, 1, 2, 3 }.Select(i => k5.correctJpegQuality(i, 1)));
			// The Kx keeps the value unchanged.
			Assert.Equal(2, kx.correctJpegQuality(2, 0));
		}

		// Lens names by both ids; an unknown pair gets the generic label.
		[Fact]
		public void LensLookup()
		{
			lenses_t lenses = new lenses_t();
			Assert.Equal("PENTAX-F 50mm F1.4", lenses.getLensName(3, 0x20));
			Assert.Equal("PENTAX-DA 18-55mm F3.5-5.6 AL II", lenses.getLensName(4, 0xE5));
			// An unknown pair is written with both ids as two hex digits.
			Assert.Equal("lens - ID1 03 ID2 E5", lenses.getLensName(3, 0xE5));
		}

		// Every PSLR_ID1_* gives the model class with that id; an unknown id none.
		[Fact]
		public void ModelClassForEachId()
		{
			MethodInfo newCamera = typeof(Dslr).GetMethod("newCamera", Any);
			// Only the public static PSLR_ID1_ constants of kCamera are visited, each giving one
			// model.
			foreach (FieldInfo id in typeof(kCamera).GetFields().Where(f => f.Name.StartsWith("PSLR_ID1_")))
			{
				kCamera camera = (kCamera)newCamera.Invoke(null, new[] { id.GetValue(null) });
				Assert.True(camera != null && camera.cameraId == (int)id.GetValue(null), id.Name);
			}
			// An id no model claims gives null, not an exception.
			Assert.Null(newCamera.Invoke(null, new object[] { 12345 }));
		}

		// The controller loads its transport from the assembly PK_TETHER_CAMERA names: this one.
		Dslr Connect(Action<FakeCamera> setup, List<string> debug, out FakeCamera fake)
		{
			// It must be set before new Dslr(), since the transport field is read straight after
			// construction.
			Environment.SetEnvironmentVariable("PK_TETHER_CAMERA", typeof(FakeCamera).Assembly.Location);
			Dslr dslr = new Dslr();
			fake = (FakeCamera)typeof(Dslr).GetField("transport", Any).GetValue(dslr);
			// Setup runs before the thread starts, so the first identity and status replies
			// already use its values.
			setup(fake);
			// The event is raised on the communication thread, so the list is guarded by the same
			// lock the test uses to read it.
			dslr.debugEventWithTimestamp += m => { lock (debug) debug.Add(m); };
			bool raised = false;
			dslr.connectionStatusChanged += () => raised = true;
			// A background thread does not keep the test process alive if it is never aborted.
			thread = new Thread(dslr.comunicationTask) { IsBackground = true };
			thread.Start();
			Assert.True(SpinWait.SpinUntil(() => raised && dslr.status.connected, 5000), "not connected");
			return dslr;
		}

		// The K-3 sends its identity and values little-endian; it is still known, read and written.
		[Fact]
		public void K3IsLittleEndian()
		{
			FakeCamera fake;
			// Word(5) at offset 92, the K-3 driveMode word, is written little-endian because
			// LittleEndian is set first.
			Dslr dslr = Connect(f => { f.Id = 77760; f.LittleEndian = true; f.Word(5).CopyTo(f.Status, 92); }, new List<string>(), out fake);
			Assert.IsType<K3Camera>(dslr.camera);
			Assert.Equal(5, dslr.status.driveMode);
			dslr.setDriveMode(2);
			// The command is only recorded once the queue has run, so the test waits for that
			// before it checks.
			Assert.True(SpinWait.SpinUntil(() => dslr.allCommandExecuted(), 5000));
			// The argument 2 is sent low byte first as 02-00-00-00.
			lock (fake)
				Assert.Contains("181C 02-00-00-00", fake.Commands);
		}

		// A command the camera refuses is reported to the debug event and the queue goes on.
		[Theory]
		[InlineData(0x82)]
		[InlineData(0x83)]
		public void RefusedCommandIsReportedAndQueueGoesOn(int refusal)
		{
			FakeCamera fake;
			List<string> debug = new List<string>();
			// Only the drive mode command 0x181C is refused, with the code given by the theory.
			Dslr dslr = Connect(f => { f.Refused = 0x181C; f.RefusalCode = refusal; }, debug, out fake);
			dslr.setDriveMode(2);
			dslr.setWB(3);
			Assert.True(SpinWait.SpinUntil(() => dslr.allCommandExecuted(), 5000));
			lock (debug)
				Assert.Contains(debug, m => m.EndsWith("setDriveMode 2: command [18 1C] refused (0x" + refusal.ToString("X2") + ")"));
			lock (fake)
				Assert.Contains("1810 00-00-00-03", fake.Commands);
			// A refusal does not drop the connection.
			Assert.True(dslr.status.connected);
		}
	}
}
