/*
 * Runs a polling loop on a communication thread. While disconnected, the loop tries to connect.
 * While connected, it runs queued commands, reads the full status and downloads a preview for each
 * newly seen picture buffer. Public setters and camera actions only enqueue named delegates, which
 * the loop runs in order. readOneSetting and disconnecting run on the caller's thread instead, and
 * transportLock keeps them from interleaving with the loop. Every camera command goes through
 * command(), which sends the arguments, starts the command, polls until it is done and then reads
 * the result in chunks. Status, the preview stream and the queue are shared with the UI and each
 * has its own lock or semaphore.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using PK_Tether;

namespace DslrControl
{
	/// <summary>
	/// The camera controller: finds and identifies the camera, polls its status and serves every
	/// camera command from one queue on the communication thread.
	/// Commands are the vendor SCSI commands (opcode 0xF0): [group number](arguments) in CDBs F0 xx.
	/// </summary>
	public class Dslr
	{
		/// <summary>
		/// Parsed in place by the model class under statusSemaphore, but connected and
		/// disconnectedFromProgram are written directly by this class.
		/// </summary>
		public status_t status = new status_t();
		/// <summary>
		/// Stays null until the first connect finds a known identity.
		/// </summary>
		public kCamera camera;
		public lenses_t lenses = new lenses_t();
		public Semaphore statusSemaphore = new Semaphore(1, 1);
		public Semaphore previewStreamSemaphore = new Semaphore(1, 1);
		/// <summary>
		/// Replaced with a new stream for each preview rather than written into, and only while
		/// previewStreamSemaphore is held.
		/// </summary>
		public MemoryStream previewMemoryStream = new MemoryStream();

		public event stringEventHandler debugEventWithTimestamp;
		public event exceptionEventHandler unhandledException;
		public event simpleEventHandler newStatusFullReceived;
		public event simpleEventHandler connectionStatusChanged;
		public event simpleEventHandler shutterReleased;
		public event intEventHandler newPhotoMade;
		public event intEventHandler updateSavingProgres;
		public event intEventHandler photoSaved;

		const int downloadChunk = 0x8000;

		IScsiTransport transport;
		/// <summary>
		/// command() holds this lock for its whole exchange sequence, and connect, poll and
		/// connectionCmd hold it across several commands. Monitor locks are reentrant, so those
		/// nested command() calls do not block.
		/// </summary>
		object transportLock = new object();
		Queue<KeyValuePair<string, Action>> commands = new Queue<KeyValuePair<string, Action>>();
		/// <summary>
		/// Stays true from dequeue until the action returns, so allCommandExecuted does not report
		/// idle while a command is running.
		/// </summary>
		bool commandRunning = false;
		bool previewDisabled = false;
		bool continuousOn = false;
		/// <summary>
		/// Holds one bit for each buffer already reported as a new photo.
		/// </summary>
		int knownBufmask = 0;
		/// <summary>
		/// Counts the queued saves for each of 16 buffers (bits 0..15 of bufmask) whose actions
		/// have not started yet.
		/// </summary>
		int[] savesLeft = new int[16];

		/// <summary>
		/// The camera refused a command: 0x81 not available, 0x82 rejected, 0x83 illegal parameter.
		/// </summary>
		class CommandException : Exception
		{
			public CommandException(int c0, int c1, int code)
				: base(String.Format("command [{0:X2} {1:X2}] refused (0x{2:X2})", c0, c1, code))
			{
			}
		}

		/// <summary>
		/// The transport failed: the camera is gone.
		/// </summary>
		class CameraLostException : Exception
		{
			public CameraLostException(string message) : base(message)
			{
			}
		}

		/// <summary>
		/// If the variable is set, every non-abstract IScsiTransport type in the assembly is
		/// created through its parameterless constructor, and the last one found is kept.
		/// </summary>
		public Dslr()
		{
			// PK_TETHER_CAMERA names an assembly holding another transport (the stand-in camera).
			string transportAssembly = Environment.GetEnvironmentVariable("PK_TETHER_CAMERA");
			if (!String.IsNullOrEmpty(transportAssembly))
			{
				foreach (Type t in Assembly.LoadFrom(transportAssembly).GetTypes())
				{
					if (typeof(IScsiTransport).IsAssignableFrom(t) && !t.IsAbstract)
					{
						transport = (IScsiTransport)Activator.CreateInstance(t);
					}
				}
			}
			else
			{
				transport = new ScsiPassThrough();
			}
		}

		#region communication thread
		/// <summary>
		/// Never returns. CameraLostException drops the connection, ThreadAbortException is
		/// rethrown so the thread can end, and any other exception goes to unhandledException while
		/// the loop continues.
		/// </summary>
		public void comunicationTask()
		{
			while (true)
			{
				try
				{
					if (status.connected)
					{
						poll();
					}
					else if (!status.disconnectedFromProgram)
					{
						connect();
					}
				}
				catch (CameraLostException e)
				{
					debug("Connection lost: " + e.Message);
					lostConnection();
				}
				catch (ThreadAbortException)
				{
					throw;
				}
				catch (Exception e)
				{
					if (unhandledException != null)
						unhandledException(e);
				}
				Thread.Sleep(status.connected ? 100 : 500);
			}
		}

		/// <summary>
		/// If Open returns false, the method returns quietly and the next loop pass tries again.
		/// </summary>
		void connect()
		{
			lock (transportLock)
			{
				if (!transport.Open())
					return;
				// The identity is read big-endian; the K-3's id then comes out as PSLR_ID1_K3.
				byte[] id = command(0x00, 0x04);
				// The first four bytes are combined big-endian, so bytes 12 34 56 78 give
				// 0x12345678.
				int id1 = id[0] << 24 | id[1] << 16 | id[2] << 8 | id[3];
				camera = newCamera(id1);
				if (camera == null)
				{
					debug("Unknown camera id " + id1);
					transport.Close();
					return;
				}
				// Sends [10 0A] with 1; connectionCmd sends the same command with 0 before closing
				// the transport.
				command(0x10, 0x0A, 1);
				readStatus();
				// Resetting to 0 makes pictures already in the buffers at connect time count as
				// new, one per poll.
				knownBufmask = 0;
				status.connected = true;
			}
			debug("Connected " + camera.cameraName);
			raise(connectionStatusChanged);
			raise(newStatusFullReceived);
		}

		/// <summary>
		/// Returns null for any id not listed, and connect then closes the transport.
		/// </summary>
		static kCamera newCamera(int id1)
		{
			switch (id1)
			{
				case kCamera.PSLR_ID1_K5: return new K5Camera();
				case kCamera.PSLR_ID1_K5II: return new K5IICamera();
				case kCamera.PSLR_ID1_K5IIS: return new K5IIsCamera();
				case kCamera.PSLR_ID1_K01: return new K01Camera();
				case kCamera.PSLR_ID1_K30: return new K30Camera();
				case kCamera.PSLR_ID1_K50: return new K50Camera();
				case kCamera.PSLR_ID1_K500: return new K500Camera();
				case kCamera.PSLR_ID1_K3: return new K3Camera();
				case kCamera.PSLR_ID1_K7: return new K7Camera();
				case kCamera.PSLR_ID1_KX: return new PentaxKxCamera();
				case kCamera.PSLR_ID1_KR: return new PentaxKrCamera();
				case kCamera.PSLR_ID1_K10D: return new K10Camera();
				case kCamera.PSLR_ID1_GX10: return new Gx10Camera();
				case kCamera.PSLR_ID1_K20D: return new K20Camera();
				case kCamera.PSLR_ID1_GX20: return new Gx20Camera();
				case kCamera.PSLR_ID1_K200D: return new K200Camera();
				case kCamera.PSLR_ID1_K100D: return new K100Camera();
				case kCamera.PSLR_ID1_K110D: return new K110Camera();
				case kCamera.PSLR_ID1_K100D_S: return new K100SuperCamera();
				case kCamera.PSLR_ID1_K2000: return new K2000Camera();
				case kCamera.PSLR_ID1_KM: return new KMCamera();
				case kCamera.PSLR_ID1_645D: return new Camera645D();
				case kCamera.PSLR_ID1_Q: return new QCamera();
				default: return null;
			}
		}

		void poll()
		{
			// Queued commands run before the status read, so the status shows their effect.
			runQueuedCommands();
			lock (transportLock)
			{
				// The check is repeated under the lock because connectionCmd may disconnect from
				// another thread while the queue runs.
				if (!status.connected)
					return;
				readStatus();
			}
			raise(newStatusFullReceived);

			// A bit that turns on in bufmask is a new picture; one is handled per poll.
			knownBufmask &= status.bufmask;
			int fresh = status.bufmask & ~knownBufmask;
			if (fresh != 0)
			{
				int buffer = 0;
				// Finds the lowest set bit; the loop ends because fresh is nonzero.
				while ((fresh & (1 << buffer)) == 0)
					buffer++;
				knownBufmask |= 1 << buffer;
				debug("New photo in buffer " + buffer);
				if (!previewDisabled)
				{
					// Type 8 is downloaded on this thread with no progress handler.
					byte[] preview = download(buffer, 8, null);
					previewStreamSemaphore.WaitOne();
					previewMemoryStream = new MemoryStream(preview);
					previewStreamSemaphore.Release();
				}
				if (newPhotoMade != null)
					newPhotoMade(buffer);
			}
		}

		/// <summary>
		/// The transfer happens before the semaphore is taken, so the semaphore is held only while
		/// parsing, and the finally block releases it even if parsing throws.
		/// </summary>
		void readStatus()
		{
			byte[] buf = command(0x00, 0x08);
			statusSemaphore.WaitOne();
			try
			{
				camera.parseStatusData(ref status, buf);
			}
			finally
			{
				statusSemaphore.Release();
			}
		}

		/// <summary>
		/// The commands lock covers only the dequeue, so an action runs without it and other
		/// threads can enqueue meanwhile. A refusal is logged and the next command runs.
		/// CameraLostException reaches comunicationTask and stops the draining.
		/// </summary>
		void runQueuedCommands()
		{
			while (status.connected)
			{
				KeyValuePair<string, Action> cmd;
				lock (commands)
				{
					if (commands.Count == 0)
						return;
					cmd = commands.Dequeue();
					commandRunning = true;
				}
				try
				{
					debug(cmd.Key);
					cmd.Value();
				}
				catch (CommandException e)
				{
					debug(cmd.Key + ": " + e.Message);
				}
				finally
				{
					commandRunning = false;
				}
			}
		}

		/// <summary>
		/// Leaves disconnectedFromProgram unchanged, so the loop keeps trying to reconnect.
		/// </summary>
		void lostConnection()
		{
			clearQueue();
			status.connected = false;
			transport.Close();
			raise(connectionStatusChanged);
		}

		// Dropped saves are forgotten with their commands.
		void clearQueue()
		{
			lock (commands)
			{
				commands.Clear();
				Array.Clear(savesLeft, 0, savesLeft.Length);
			}
		}

		public bool allCommandExecuted()
		{
			// True only when the queue is empty and no action is in progress.
			lock (commands)
				return commands.Count == 0 && !commandRunning;
		}

		void queue(string name, Action cmd)
		{
			lock (commands)
				commands.Enqueue(new KeyValuePair<string, Action>(name, cmd));
		}

		void raise(simpleEventHandler handler)
		{
			if (handler != null)
				handler();
		}

		void debug(string message)
		{
			if (debugEventWithTimestamp != null)
				debugEventWithTimestamp(DateTime.Now.ToString("HH:mm:ss.fff ") + message);
		}
		#endregion

		#region protocol
		/// <summary>
		/// One camera command [c0 c1]: arguments, run, wait until done, read the result.
		/// </summary>
		byte[] command(int c0, int c1, params int[] args)
		{
			lock (transportLock)
			{
				if (args.Length > 0)
				{
					// Each argument takes 4 bytes, sent with [F0 4F]; the byte count goes low byte
					// first, so 3 arguments give 12, 0.
					byte[] data = new byte[args.Length * 4];
					for (int i = 0; i < args.Length; i++)
					{
						putInt32(data, i * 4, args[i]);
					}
					exchange(0x4F, 0, 0, data.Length & 0xFF, data.Length >> 8, data, true);
				}
				// Starts [c0 c1] and tells the camera how many argument bytes were sent.
				exchange(0x24, c0, c1, (args.Length * 4) & 0xFF, (args.Length * 4) >> 8, new byte[0], true);

				byte[] st = new byte[8];
				for (int polls = 0; ; polls++)
				{
					// Byte 7 of the 8-byte status reads 0x01 when done and 0x81 to 0x83 when
					// refused; any other value means still busy.
					exchange(0x26, 0, 0, 0, 0, st, false);
					if (st[7] == 0x01)
						break;
					if (st[7] == 0x81 || st[7] == 0x82 || st[7] == 0x83)
						throw new CommandException(c0, c1, st[7]);
					// After about 1000 polls 5 ms apart, a little over five seconds of sleeping,
					// the camera is treated as lost.
					if (polls > 1000)
						throw new CameraLostException(String.Format("command [{0:X2} {1:X2}] never done", c0, c1));
					Thread.Sleep(5);
				}

				// A result exists only when st[6] is 1, and its length is little-endian in
				// st[0..3].
				int length = st[6] == 1 ? st[0] | st[1] << 8 | st[2] << 16 | st[3] << 24 : 0;
				byte[] result = new byte[length];
				// Example: a length of 0x9000 reads 0x8000 bytes at offset 0, then 0x1000 bytes at
				// 0x8000.
				for (int offset = 0; offset < length; offset += downloadChunk)
				{
					byte[] part = new byte[Math.Min(downloadChunk, length - offset)];
					exchange(0x49, offset & 0xFF, offset >> 8, part.Length & 0xFF, part.Length >> 8, part, false);
					Array.Copy(part, 0, result, offset, part.Length);
				}
				return result;
			}
		}

		void exchange(int op, int b2, int b3, int b4, int b5, byte[] data, bool toDevice)
		{
			// The CDB is F0, the sub-operation, four parameter bytes and two zero bytes.
			byte[] cdb = new byte[] { 0xF0, (byte)op, (byte)b2, (byte)b3, (byte)b4, (byte)b5, 0, 0 };
			try
			{
				transport.Exchange(cdb, data, toDevice);
			}
			catch (IOException e)
			{
				// Only IOException becomes a lost camera; other exceptions pass through unchanged.
				throw new CameraLostException(e.Message);
			}
		}

		// Arguments go in the camera's byte order: big-endian, little-endian on the K-3.
		void putInt32(byte[] buf, int offset, int value)
		{
			for (int i = 0; i < 4; i++)
			{
				// 0x01020304 goes out as 01 02 03 04, or as 04 03 02 01 on the K-3. Before the
				// camera is identified, values go out big-endian.
				int shift = (camera != null && camera.isK3()) ? 8 * i : 24 - 8 * i;
				buf[offset + i] = (byte)(value >> shift);
			}
		}

		/// <summary>
		/// Downloads one buffer in the given type, segment by segment, in chunks.
		/// </summary>
		byte[] download(int buffer, int type, intEventHandler progress)
		{
			MemoryStream data = new MemoryStream();
			// [02 01] selects the buffer, the type and the current JPEG resolution; [04 00] then
			// describes each segment.
			command(0x02, 0x01, buffer, type, status.jpegResolution, 0);
			while (true)
			{
				byte[] segment = command(0x04, 0x00);
				// The fields at offsets 4, 8 and 12 are the last flag, the address and the length,
				// read in the model's byte order.
				int last = camera.getInt32(segment, 4);
				int address = camera.getInt32(segment, 8);
				int length = camera.getInt32(segment, 12);
				for (int done = 0; done < length; )
				{
					int n = Math.Min(downloadChunk, length - done);
					// [06 00] names the address and size, and [06 02] fetches those bytes.
					command(0x06, 0x00, address + done, n);
					byte[] part = command(0x06, 0x02);
					data.Write(part, 0, part.Length);
					done += n;
					if (progress != null)
						progress(100 * done / length);
				}
				if (last == 2)
					break;
				// [04 01] moves to the next segment when the last flag is not 2.
				command(0x04, 0x01, 0);
			}
			return data.ToArray();
		}
		#endregion

		#region commands
		void set(string name, int c1, params int[] args)
		{
			// The arguments are captured when queued and sent as [18 c1] when the action runs.
			queue(name, delegate { command(0x18, c1, args); });
		}

		public void setExposureMode(int mode) { set("setExposureMode " + mode, 0x01, 1, mode); }
		public void setFlashMode(int mode) { set("setFlashMode " + mode, 0x04, mode); }
		public void setWB(int mode) { set("setWB " + mode, 0x10, mode); }
		public void setWBAdj(int mode, int gm, int ba) { set("setWBAdj " + gm + " " + ba, 0x11, mode, gm, ba); }
		public void setImageFormat(int format) { set("setImageFormat " + format, 0x12, 1, format); }
		public void setIso(int iso, int autoMin, int autoMax) { set("setIso " + iso + " " + autoMin + " " + autoMax, 0x15, iso, autoMin, autoMax); }
		public void setTv(valueNomDenom_t tv) { set("setTv " + tv.nom + "/" + tv.denom, 0x16, tv.nom, tv.denom); }
		public void setAv(valueNomDenom_t av) { set("setAv " + av.nom + "/" + av.denom, 0x17, av.nom, av.denom, 0); }
		public void setExposureComp(valueNomDenom_t ev) { set("setExposureComp " + ev.nom + "/" + ev.denom, 0x18, ev.nom, ev.denom); }
		public void setFlashComp(valueNomDenom_t fc) { set("setFlashComp " + fc.nom + "/" + fc.denom, 0x1A, fc.nom, fc.denom); }
		public void setWBTemperature(int mode, int kelvin) { set("setWBTemperature " + kelvin, 0x1B, mode, kelvin); }
		public void setDriveMode(int mode) { set("setDriveMode " + mode, 0x1C, mode); }
		/// <summary>
		/// If the camera refuses, the exception skips the assignment, so bracketingCount keeps its
		/// old value.
		/// </summary>
		public void setBracketingMode(int mode, valueNomDenom_t step, int count)
		{
			// Not every model reports the count, so the count the camera took is kept.
			queue("setBracketingMode " + mode, delegate { command(0x18, 0x1D, mode, step.nom, step.denom, count); status.bracketingCount = count; });
		}
		public void setRawFormat(int format) { set("setRawFormat " + format, 0x1F, 1, format); }

		/// <summary>
		/// The list index becomes the camera's megapixels, e.g. "16M" gives 16; a size without a
		/// number (the 645D's L, M, S) is sent as its index.
		/// </summary>
		public void setJpegResolution(int index)
		{
			int megapixels;
			// The label is looked up on the caller's thread at call time, not when the command
			// runs, so camera must already be set.
			if (!int.TryParse(camera.jpegResolution(index).TrimEnd('M'), out megapixels))
				megapixels = index;
			set("setJpegResolution " + index, 0x14, 1, megapixels);
		}

		/// <summary>
		/// The camera's quality value becomes its number of stars.
		/// </summary>
		public void setJpegQuality(int quality)
		{
			set("setJpegQuality " + quality, 0x13, 1, jpegStars(quality));
		}

		int jpegStars(int quality)
		{
			string label = camera.jpegQuality(camera.correctJpegQuality(quality, 0));
			// Counts the asterisks in the label, so a label with three gives 3.
			return label.Length - label.Replace("*", "").Length;
		}

		public void shutterButton(shutterFunction function)
		{
			// shutterOnly skips the [10 05] 1 step and focuseOnly skips the 2 step.
			// shutterReleased is raised on the communication thread after the 2 step returns.
			queue("shutterButton " + function, delegate
			{
				if (function != shutterFunction.shutterOnly)
					command(0x10, 0x05, 1);
				if (function != shutterFunction.focuseOnly)
				{
					command(0x10, 0x05, 2);
					raise(shutterReleased);
				}
			});
		}

		public void shutterBulb(bool open)
		{
			queue("shutterBulb " + open, delegate { command(0x10, 0x0D, open ? 1 : 0); });
		}

		/// <summary>
		/// [10 0C] switches continuous shooting on and off, so it is sent only on a change.
		/// </summary>
		public void shutterContinuous(bool on)
		{
			// The comparison and flip happen at enqueue time, so repeated calls with the same
			// value queue only one toggle.
			if (on != continuousOn)
			{
				continuousOn = on;
				queue("shutterContinuous " + on, delegate { command(0x10, 0x0C); });
			}
		}

		public void greenButton()
		{
			queue("greenButton", delegate { command(0x10, 0x07); });
		}

		public void deleteBuffer(int buffer)
		{
			queue("deleteBuffer " + buffer, delegate { delete(buffer); });
		}

		// A buffer the program frees is forgotten at once, so a new picture in it counts as new.
		void delete(int buffer)
		{
			command(0x02, 0x03, buffer);
			knownBufmask &= ~(1 << buffer);
		}

		public void deleteAllBuffers()
		{
			queue("deleteAllBuffers", delegate
			{
				// bufmask is read when the action runs, not when it was queued.
				for (int buffer = 0; buffer < 16; buffer++)
				{
					if ((status.bufmask & (1 << buffer)) != 0)
						delete(buffer);
				}
			});
		}

		// photoSaved comes once per buffer, after the last of its queued saves (RAW+JPEG saves it twice).
		public void saveBuffer(int buffer, int type, string filename)
		{
			// Example: RAW+JPEG queues two saves, so the count is 2. The first action lowers it to
			// 1 and the second to 0, so photoSaved follows the second file. If a download throws,
			// no event follows it.
			Interlocked.Increment(ref savesLeft[buffer]);
			queue("saveBuffer " + buffer + " " + type + " " + filename, delegate
			{
				bool last = Interlocked.Decrement(ref savesLeft[buffer]) == 0;
				File.WriteAllBytes(filename, download(buffer, type, updateSavingProgres));
				if (last && photoSaved != null)
					photoSaved(buffer);
			});
		}

		public void debugOn()
		{
			queue("debugOn", delegate { command(0x23, 0x06, 3, 1, 1, 0, 0); });
		}

		public void debugOff()
		{
			queue("debugOff", delegate { command(0x23, 0x06, 3, 0, 0, 0, 0); });
		}

		public void commandTestSet(ref commandTestDataT cmd)
		{
			int[] args = new int[] { cmd.data1, cmd.data2, cmd.data3, cmd.data4 };
			// Keeps the first dataCnt values, clamped to 0..4; dataCnt 2 keeps data1 and data2,
			// and a negative count sends none.
			Array.Resize(ref args, Math.Max(0, Math.Min(cmd.dataCnt, 4)));
			commandTest(cmd.cmd1, cmd.cmd2, args);
		}

		public void commandTestGet(ref commandTestDataT cmd)
		{
			commandTest(cmd.cmd1, cmd.cmd2, new int[0]);
		}

		void commandTest(int c0, int c1, int[] args)
		{
			// For example "test [20 09] 1F", with the arguments in hex.
			string name = String.Format("test [{0:X2} {1:X2}]", c0, c1);
			foreach (int a in args)
				name += " " + a.ToString("X");
			queue(name, delegate
			{
				byte[] result = command(c0, c1, args);
				// The result bytes are logged as space-separated hex.
				debug(name + " -> " + BitConverter.ToString(result).Replace("-", " "));
			});
		}

		/// <summary>
		/// false disconnects at once; true lets the communication thread connect again.
		/// </summary>
		public void connectionCmd(bool connect)
		{
			// Clearing the flag lets comunicationTask connect on a later pass.
			if (connect)
			{
				status.disconnectedFromProgram = false;
				return;
			}
			// The lock makes a command in progress finish first. A failed [10 0A] 0 is only
			// logged, and the transport is closed anyway.
			lock (transportLock)
			{
				if (status.connected)
				{
					try
					{
						command(0x10, 0x0A, 0);
					}
					catch (Exception e)
					{
						debug("Disconnect: " + e.Message);
					}
					transport.Close();
				}
				status.connected = false;
				// Stops comunicationTask from reconnecting until connectionCmd(true).
				status.disconnectedFromProgram = true;
			}
			clearQueue();
			debug("Disconnected");
			raise(connectionStatusChanged);
		}

		/// <summary>
		/// Reads one camera setting [20 09] at once, on the calling thread.
		/// </summary>
		public int readOneSetting(int offset)
		{
			try
			{
				// Runs on the calling thread, serialized by transportLock inside command(). A
				// refusal returns 0, while CameraLostException reaches the caller.
				return camera.getInt32(command(0x20, 0x09, offset), 0);
			}
			catch (CommandException e)
			{
				debug("readOneSetting " + offset + ": " + e.Message);
				return 0;
			}
		}

		/// <summary>
		/// Buffer type of the JPEG for the current quality: 2..5 is 4..1 stars.
		/// </summary>
		public int getImageTypeJpeg()
		{
			// Four stars give type 2 and one star gives type 5.
			return 6 - jpegStars(status.jpegQuality);
		}

		/// <summary>
		/// Buffer type of the raw file: 0 PEF, 1 DNG.
		/// </summary>
		public int getImageTypeRaw()
		{
			// rawFormat 1 gives 1, and any other value gives 0.
			return status.rawFormat == 1 ? 1 : 0;
		}

		public void disablePreview(bool disable)
		{
			// Takes effect at the next new photo the poll finds.
			previewDisabled = disable;
		}

		/// <summary>
		/// Shows test.jpg from the working directory as if the camera had made it.
		/// </summary>
		public void testPreviewFromDisk(int buffer)
		{
			// The path is relative to the working directory. The preview is replaced the same way
			// poll does it, but newPhotoMade fires on the caller's thread.
			byte[] testJpeg = File.ReadAllBytes("test.jpg");
			previewStreamSemaphore.WaitOne();
			previewMemoryStream = new MemoryStream(testJpeg);
			previewStreamSemaphore.Release();
			if (newPhotoMade != null)
				newPhotoMade(buffer);
		}
		#endregion
	}
}
