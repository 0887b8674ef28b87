/*
 * TCPServer.cs
 *
 * Remote shutter release: every line a client sends releases the shutter once
 * and is answered with one line, "OK"
 *
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace PK_Tether
{
	public class TCPServer
	{
		public const int port = 8085;

		readonly object sync = new object();
		TcpListener listener;	// null while stopped
		readonly List<TcpClient> clients = new List<TcpClient>();

		public TCPServer()
		{
		}

		/// <summary>
		/// starts listening on the port, does nothing when already listening
		/// </summary>
		public void TCPServerStart()
		{
			lock(sync)
			{
				if(null != listener)
				{
					return;
				}

				TcpListener newListener = new TcpListener(IPAddress.Any, port);
				try
				{
					newListener.Start();
				}
				catch(SocketException err)
				{
					MessageBox.Show("TCP server cannot listen on port " + port.ToString() + ":\n" + err.Message);
					return;
				}
				listener = newListener;

				Thread listenThread = new Thread(listenTask);
				listenThread.IsBackground = true;
				listenThread.Name = "TCP server";
				listenThread.Start(newListener);
			}
		}

		/// <summary>
		/// stops listening and closes the clients, safe to call when not started
		/// </summary>
		public void TCPServerStop()
		{
			TcpListener oldListener;
			List<TcpClient> oldClients;

			lock(sync)
			{
				oldListener = listener;
				listener = null;
				oldClients = new List<TcpClient>(clients);
				clients.Clear();
			}

			if(null != oldListener)
			{
				oldListener.Stop();	// ends AcceptTcpClient in listenTask
			}
			foreach(TcpClient client in oldClients)
			{
				closeClient(client);
			}
		}

		/// <summary>
		/// accepts clients until the listener is stopped, one thread per client
		/// </summary>
		void listenTask(object state)
		{
			TcpListener ownListener = (TcpListener)state;

			while(true)
			{
				TcpClient client;
				try
				{
					client = ownListener.AcceptTcpClient();
				}
				catch(SocketException)
				{
					break;
				}
				catch(ObjectDisposedException)
				{
					break;
				}
				catch(InvalidOperationException)
				{
					break;
				}

				lock(sync)
				{
					if(ownListener != listener)
					{
						// stopped while this client was being accepted
						closeClient(client);
						break;
					}
					clients.Add(client);
				}

				Thread clientThread = new Thread(clientTask);
				clientThread.IsBackground = true;
				clientThread.Name = "TCP server client";
				clientThread.Start(client);
			}
		}

		void clientTask(object state)
		{
			TcpClient client = (TcpClient)state;

			try
			{
				NetworkStream stream = client.GetStream();
				Encoding encoding = new UTF8Encoding(false);
				StreamReader reader = new StreamReader(stream, encoding);
				StreamWriter writer = new StreamWriter(stream, encoding);
				writer.NewLine = "\r\n";
				writer.AutoFlush = true;

				while(null != reader.ReadLine())
				{
					writer.WriteLine(releaseShutter());
				}
			}
			catch(IOException)
			{
			}
			catch(ObjectDisposedException)
			{
			}
			catch(SocketException)
			{
			}
			catch(InvalidOperationException)
			{
				// GetStream on a client closed by TCPServerStop
			}
			finally
			{
				lock(sync)
				{
					clients.Remove(client);
				}
				closeClient(client);
			}
		}

		string releaseShutter()
		{
			pk_tether.dslr.shutterButton(DslrControl.shutterFunction.shutterOnly);
			return "OK";
		}

		static void closeClient(TcpClient client)
		{
			try
			{
				// Shutdown wakes a thread blocked in a read, Close alone may not
				client.Client.Shutdown(SocketShutdown.Both);
			}
			catch(Exception)
			{
			}
			client.Close();
		}
	}
}
