/*
 * Client side of a packet connection to a server, with one owned TCP socket at a time. It connects
 * in the background, trying weighted reserve hosts before the main host, and a watchdog thread
 * ends a stalled attempt. Requests go into a queue served one at a time by a worker thread, which
 * sends each packet and waits on a mutex until the main thread signals that the reply arrived. A
 * receive loop rebuilds packets from the bytes read and posts them to the main thread: replies go
 * back to the queue and other packets are raised as events. Closing runs at most once per socket
 * assignment, guarded by CloseCalled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Threading;

namespace BelsaVo
{
	/// <summary>
	/// 客户端通信套接字。
	/// <para>该类内部维护着一个请求队列QueryManager，按顺序逐个处理请求。</para>
	/// </summary>
	public class ClientSocket : SocketBase
	{
		#region 基本属性

		/// <summary>
		/// 接收到非请求回应的数据包时触发。
		/// </summary>
		public event Action<PkElm> PacketReceived;

		/// <summary>
		/// Offset added to the base port of 50000 or 60000, set only by the public constructor.
		/// </summary>
		int Port4位数;

		/// <summary>
		/// 主站通信端口
		/// </summary>
		public virtual int Port
		{
			// Internal test builds use 50000 unless Name2 is "(Su)". With an offset of 12 this
			// gives 50012 in that case and 60012 otherwise.
			get { return (DzProduct.Is内部测试版  &&  Name2 != "(Su)" ? 50000 : 60000) + Port4位数; }
		}

		/// <summary>
		/// 套接字类型名的前两个字符，用于区分日志与提示信息。
		/// </summary>
		public string Name2
		{
			// The value comes from the runtime type, so for ClientSocket itself it is "(Cl)".
			// Subclasses get their own tag.
			get { return "(" + GetType().Name.Substring(0, 2) + ")"; }
		}

		Socket sock;
		public Socket Sock
		{
			get
			{
				return sock;
			}

			set
			{
				// A null value leaves the current socket in place. OnConnectCallback depends on
				// this when it assigns a failed (null) connection.
				if(value == null)
				{
					return;
				}

				if(value.Connected == false)
				{
					Gbl.Error("给 Sock 赋值时，套接字必须处于连接的状态！");
				}
				// Assigning a socket starts a new session. CloseCalled is reset so Close can run
				// again, and fresh send and receive objects are built. The socket must be stored
				// before ReceiveArgs is created, because its constructor starts receiving on Sock
				// at once.
				this.sock = value;
				this.CloseCalled = 0;
				this.LastSessionTickCount = Environment.TickCount;
				this.SendManager = new SendArgManager(this);
				this.ReceiveArgs = new ReceiveEventArgs(this);
			}
		}

		/// <summary>
		/// 最近一次收发数据时的 TickCount 值。
		/// </summary>
		public int LastSessionTickCount { get; set; }

		/// <summary>
		/// 当服务器响应“正在下载资源”信息时为真，此时请求界面将显示下载界面。
		/// </summary>
		public bool Is正在下载资源 { get; private set; }

		/// <summary>
		/// 为真时，请求过程中不显示请求光标和等待层。
		/// </summary>
		public bool Is内嵌方式下载资源 { get; set; }

		public PageServiceBase Page { get; set; }

		/// <summary>
		/// 获取界面的请求等待层。
		/// </summary>
		protected IQueryingLayer Layer
		{
			get
			{
				// Without a page there is no waiting layer, and callers must accept null.
				if(Page != null)
				{
					return Page.Layer;
				}
				return null;
			}
		}

		#endregion

		#region Connect

		/// <summary>
		/// 当套接字异常关闭时将执行此动作。
		/// </summary>
		public event Action<string> AccidentClosed;

		#endregion

		#region 初始化器

		/// <summary>
		/// 初始化类的新实例。
		/// </summary>
		/// <param name="page">与此套接字产生关联的界面服务器。</param>
		/// <param name="port4位数">加在基础端口上的端口偏移量。</param>
		public ClientSocket(PageServiceBase page, int port4位数)
			: this(page)
		{
			this.Port4位数 = port4位数;
		}

		/// <summary>
		/// When page is null, no Container or MessageUI is set. QueryWorkerQueue starts its worker
		/// thread here, so every instance has a running queue thread from construction on.
		/// </summary>
		protected ClientSocket(PageServiceBase page)
		{
			if(page != null)
			{
				this.Page = page;
				this.Container = Page;
				this.MessageUI = Page.MessageUI;
			}
			this.QueryManager = new QueryWorkerQueue(this);
			this.ConnectManager = new ConnectUiManager(this);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// A pending request and a pending connect are completed with null before the
				// worker threads go away, so their callers still get a failure callback.
				if(this.QueryManager.IsQuerying)
				{
					this.QueryManager.OnReceivedData(null);
				}

				if(ConnectManager.ConnectFinished == false)
				{
					ConnectManager.OnConnectCallback(null);
				}

				// Aborts the queue worker thread. Any request still waiting is abandoned there,
				// after being completed above.
				QueryManager.Dispose();

				if(this.SendManager != null)
				{
					this.SendManager.Dispose();
				}

				if(this.ReceiveArgs != null)
				{
					this.ReceiveArgs.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region 系统包处理

		/// <summary>
		/// 在接收线程中处理系统包。
		/// </summary>
		public virtual void 处理系统包(TransferPacket rv)
		{
			// The exit packet is the only system packet handled here; any other kind is reported
			// as an error.
			if(rv.Is退出)
			{
				this.Close();
				return;
			}

			Gbl.Error("无法处理系统包：" + rv);
		}

		#endregion

		#region 请求接收包

		/// <summary>
		/// 处理数据包。数据包指非系统包的所有数据。
		/// </summary>
		public virtual void 处理数据包(TransferPacket tp)
		{
			// A null packet, which the receive loop sends after losing the connection, fails the
			// current request. Replies to queries complete the head of the request queue.
			if(tp == null  ||  tp.Root.IsQuery)
			{
				this.QueryManager.OnReceivedData(tp);
				return;
			}

			// Packets the client did not request are raised through PacketReceived.
			Gbl.Call(() =>
			{
				this.OnPacketReceived(tp.Root);
			});
		}

		/// <summary>
		/// 触发 PacketReceived 事件。
		/// </summary>
		public virtual void OnPacketReceived(PkElm rv)
		{
			BelsaVo.Gbl.Call(PacketReceived, rv);
		}

		#endregion

		#region 资源下载

		/// <summary>
		/// 当服务器响应“正在下载资源”信息时，在接收线程中调用。
		/// </summary>
		protected virtual void On正在下载资源Async(TransferPacket tp)
		{
		}

		#endregion

		#region 关闭

		public void Close()
		{
			// CompareExchange lets only the first caller since the last Sock assignment reach
			// CloseCore. The variants below share the same flag.
			if(0 != Interlocked.CompareExchange(ref CloseCalled, 1, 0))
			{
				return;
			}

			this.CloseCore(null);
		}

		void CloseAccidently(string reason)
		{
			if(0 != Interlocked.CompareExchange(ref CloseCalled, 1, 0))
			{
				return;
			}

			this.CloseCore(reason);
		}

		void CloseAccidentlyAsync(string reason)
		{
			if(0 != Interlocked.CompareExchange(ref CloseCalled, 1, 0))
			{
				return;
			}

			// The flag is claimed on the calling receive thread, but CloseCore itself runs through
			// Invoker.Async.
			Invoker.Async(() =>
			{
				this.CloseCore(reason);
			});
		}

		protected virtual void OnAccidentClosed(string errorMsg)
		{
			// Subscribers to AccidentClosed replace the default error display. Without one, the
			// reason is shown through Error.
			if(AccidentClosed != null)
			{
				AccidentClosed(errorMsg);
				return;
			}
			Error(errorMsg);
		}

		protected override void CloseCore(string reason)
		{
			if(Sock.Connected)
			{
				// Tells the server the client is leaving before the socket is shut down. Sent at once:
				// under Mono an asynchronous send starts only after the Close below and then fails.
				Sock.Send(TransferPacket.退出.ToBuffer());
			}

			// When Status is the zero value of SocketState, the socket is neither shut down nor
			// marked closed, and no accident event is raised.
			if(0 == Status)
			{
				return;
			}

			// The lock on the socket object keeps shutdown and close together for any other code
			// locking on Sock.
			lock(Sock)
			{
				Sock.Shutdown(SocketShutdown.Both);
				Sock.Close();
			}
			Status = SocketState.已关闭;

			// A null reason marks a requested close, which raises no AccidentClosed.
			if(reason != null)
			{
				this.OnAccidentClosed(reason);
			}
		}

		public override string ToString()
		{
			return "Port=" + Port + ",State=" + Status + (QueryManager.IsQuerying ? "，" + QueryManager : null);
		}

		#endregion

		#region 发送请求接收

		/// <summary>
		/// 获取异步发送对象。
		/// </summary>
		protected SendArgManager SendManager { get; private set; }

		/// <summary>
		/// 获取接收数据的参数。
		/// </summary>
		public ReceiveEventArgs ReceiveArgs { get; private set; }

		public void Send错误反馈(string msg)
		{
			var tp = TransferPacket.错误反馈(msg);
			// Goes straight to SendManager without EnsureConnection, so it needs a socket that is
			// already assigned.
			this.SendManager.Send(tp);
		}

		/// <summary>
		/// 确保连接后非阻塞地发送信息。
		/// </summary>
		public void Send(PkElm pk)
		{
			// Fire-and-forget: the packet is not queued and no reply is matched to it. A failed
			// connect is reported by ConnectUiManager's default message.
			Gbl.Assert在主线程中运行();
			this.EnsureConnection(
				() =>
				{
					var tp = new TransferPacket(pk);
					this.SendAsync(tp);
				}
			);
		}

		/// <summary>
		/// 发送一个传输包，并且直到发送完成前是非阻塞的。
		/// 保持每一个套接字中只能有一个对象调用此方法！
		/// </summary>
		/// <returns>如果请求成功就返回真。</returns>
		public bool SendAsync(TransferPacket tp)
		{
			return this.SendManager.Send(tp);
		}

		/// <summary>
		/// 获取是否正在请求数据。
		/// </summary>
		public bool IsQuerying
		{
			get { return QueryManager.IsQuerying; }
		}

		#region 易用接口

		public bool 资源下载失败 { get; private set; }

		/// <summary>
		/// 使用默认命令的请求。
		/// </summary>
		public void Query(string key, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			this.Query(PkElm.FromCommand(key), callback, callbackIfFail);
		}

		/// <summary>
		/// 请求数据。非阻塞地请求信息，按顺序处理与此套接字关联的队列中的请求。
		/// <para>如果连接服务器失败，则弹出提示窗口提示。</para>
		/// <para>服务器必须返回 rv 信息。接收到 rv 信息后，如果 rv.Is失败 为真则提示错误信息。</para>
		/// </summary>
		/// <param name="pk">要发送的请求包。</param>
		/// <param name="callback">请求成功后要执行的代码。</param>
		/// <param name="callbackIfFail">如果请求失败则调用此委托。如果为null，则由套接字提示错误信息。</param>
		public void Query(PkElm pk, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			// Requests go through the worker queue, so replies are matched in order. Status moves
			// from 已连接 to 正在请求数据 only while a request runs, and other states are left as they are.
			this.EnsureConnection(
				() =>
				{
					if(Status == SocketState.已连接)
					{
						Status = SocketState.正在请求数据;
					}

					var tp = new TransferPacket(pk);

					QueryManager.BeginQuery(tp, (rv) =>
					{
						if(Status == SocketState.正在请求数据)
						{
							Status = SocketState.已连接;
						}

						#region 如果错误就弹出信息

						string errorMsg = null;
						// A null reply means a timeout, a lost connection, a dropped slow request
						// or a full queue. The message uses the command without its first prefix
						// letter.
						if(rv == null)
						{
							errorMsg = string.Format(SV.也许因为网络的原因_目前无法连接服务器请求X信息_, pk.Doc.Cmd.Substring(1));
							if(callbackIfFail == null)
							{
								// Once the socket is closed, failures without a fail callback are
								// dropped silently.
								if(this.Is关闭)
								{
									return;		// 弹出消息框会导致无法关闭[用户登录之前点关闭再点用户登录会出问题]
								}

								// Any value of 请求完成时自动关闭, true or false, turns a failure into an
								// accidental close. That close raises AccidentClosed or shows the
								// error.
								if(this.请求完成时自动关闭.HasValue)
								{
									CloseAccidently(errorMsg);
									return;
								}
								Error(errorMsg);
								return;
							}
						}
						else if(rv.Is失败)
						{
							// A cancellation by the user ends the request with no message and no
							// callback.
							if(rv.Attr("Error") == "用户取消")
							{
								return;
							}

							errorMsg = rv.Doc.Cmd.Substring(1) + "，" + rv.Attr("Error");
							if(callbackIfFail == null)
							{
								if(this.请求完成时自动关闭.HasValue)
								{
									CloseAccidently(errorMsg);
									return;
								}
								Error(errorMsg);
								return;
							}
						}
						else
						{
							// Only true closes after a success. The close happens before callback,
							// so the callback already sees a closed socket.
							if(this.请求完成时自动关闭 == true)
							{
								this.Close();
							}

							BelsaVo.Gbl.Call(callback, rv);
						}

						// Reached only when callbackIfFail is set, because every failure path
						// without it has already returned.
						if(errorMsg != null)
						{
							callbackIfFail(errorMsg);
						}

						#endregion
					});
				},
				() =>
				{
					// Runs when the connection cannot be made. Without a fail callback, the
					// failure goes through OnAccidentClosed.
					string errorMsg = SV.由于网络的原因_您目前未能通过网络连接到服务器_请稍后再重试 + this.Name2;
					if(callbackIfFail != null)
					{
						callbackIfFail(errorMsg);
						return;
					}
					OnAccidentClosed(errorMsg);
				}
			);
		}

		/// <summary>
		/// null keeps the socket open and shows errors. false closes only on failure. true also
		/// closes after a successful reply.
		/// </summary>
		public bool? 请求完成时自动关闭 = null;

		#endregion

		#endregion

		#region 连接控制

		public bool Is实时连接;

		protected QueryWorkerQueue QueryManager;

		protected ConnectUiManager ConnectManager;

		NameObjectCollection<int> Empty_DnsList = new NameObjectCollection<int>();

		/// <summary>
		/// The keys are host names and the values are integer weights. Entries that fail to connect
		/// are removed from this same collection, so they stay out of later tries while the
		/// instance lives.
		/// </summary>
		protected virtual NameObjectCollection<int> Reserve_DnsList
		{
			get{ return Empty_DnsList; }
		}

		/// <summary>
		/// 连接服务器。
		/// </summary>
		public void ConnectCore(Action callbackIfSuccess, Action callbackIfFail = null)
		{
			// When already connected, success is still posted through Invoker.Async, not called
			// inline.
			if(Is已连接)
			{
				Invoker.Async(callbackIfSuccess);
				return;
			}

			// While a connect is running, this call's callbacks are not stored and will not be
			// invoked.
			if(Is正在连接)
			{
				return;
			}
			this.ConnectManager.StartConnect(callbackIfSuccess, callbackIfFail);
		}

		public void ReConnect(Action callbackIfSuccess, Action callbackIfFail = null)
		{
			if(Is已连接)
			{
				Invoker.Async(callbackIfSuccess);
				return;
			}

			if(Is正在连接)
			{
				return;
			}
			// A fresh manager flagged as a reconnect makes OnConnectCallback send the reconnect
			// form of the login packet.
			this.ConnectManager = new ConnectUiManager(this);
			this.ConnectManager.IsReconnectted = true;
			this.ConnectManager.StartConnect(callbackIfSuccess, callbackIfFail);
		}

		public void EnsureConnection(Action callbackIfSuccess, Action callbackIfFail = null)
		{
			// Connected clients run the callback inline. Clients marked Is实时连接 never reconnect
			// here and get the fail callback at once.
			if(Is已连接)
			{
				Gbl.Call(callbackIfSuccess);
			}
			else if(!Is实时连接)
			{
				this.ConnectCore(callbackIfSuccess, callbackIfFail);
			}
			else
			{
				Gbl.Call(callbackIfFail);
			}
		}
		#endregion

		#region 静态工具

		public class Gbl : BelsaVo.Gbl
		{
			/// <summary>
			/// 调用 callback。如果 callback==null，则打印未处理的信息（以“&lt;q”开头的信息除外）。
			/// </summary>
			public static void Call<T>(Action<T> callback, T t)
			{
				// A null callback logs the value unless its text starts with "<q". When a callback
				// is given, the value is passed to it.
				if(callback == null)
				{
					var s = t.ToString();
					if(s.StartsWith("<q") == false)
					{
						Console.WriteLine("没有处理的s事件信息：" + s);
						return;
					}
				}
				else
				{
					callback(t);
				}
			}
		}
		#endregion

		#region 套接字异步发送对象

		protected class SendArgManager : SendArgManagerbase
		{
			ClientSocket Client;

            public SendArgManager(ClientSocket so)
			{
				this.Client = so;
			}

			/// <summary>
			/// 发送一个传输包，并且直到发送完成前是非阻塞的。
			/// 保持每一个套接字中只能有一个对象调用此方法！
			/// </summary>
			public bool Send(TransferPacket tp)
			{
				// Sending also counts as session activity. The pooled event args carry the packet
				// in UserToken so the completion handler can log it.
				Client.LastSessionTickCount = Environment.TickCount;
				SocketAsyncEventArgs e = GetFreeInstance();
				e.UserToken = tp;
				var buf = tp.ToBuffer();
				e.SetBuffer(buf, 0, buf.Length);

				try
				{
					// When SendAsync returns false, the operation finished synchronously and
					// Completed will not fire, so the handler is called directly.
					if(!Client.Sock.SendAsync(e))
					{
						SendArgManager_Completed(Client.Sock, e);
					}
				}
				catch(Exception ex)
				{
					// A true result only means the send was started. Delivery errors are reported
					// later, in the completion handler.
					Gbl.GetExceptionMsg(ex);
					return false;
				}

				return true;
			}

			protected override void SendArgManager_Completed(object sender, SocketAsyncEventArgs e)
			{
				if(e.LastOperation != SocketAsyncOperation.Send)
				{
					Invoker.Wait(Gbl.Error, "在 SocketAsyncEventArgs_Completed 中，不可识别的 LastOperation：" + e.LastOperation);
				}
				else
				{
					TransferPacket tp = (TransferPacket)e.UserToken;
					if(e.SocketError != SocketError.Success)
					{
						var msg = "发送数据时发生 SocketError：" + e.SocketError;
						Invoker.Wait(Client.Prompt, msg);
					}
					else if(e.BytesTransferred <= 0)
					{
						string msg = "发送数据时，BytesTransferred=" + e.BytesTransferred;
						Invoker.Wait(Client.Prompt, msg);
					}
					else
					{
						Console.WriteLine("已发送：" + tp);
					}
				}

				// The event args go back to the pool on every path, including errors.
				AddFreeInstance(e);
			}

		}
		#endregion

		#region 套接字异步接收对象

		/// <summary>
		/// 自定义的异步接收对象。实例初始化时立即开始后台接收数据。
		/// </summary>
		public class ReceiveEventArgs : SocketAsyncEventArgs
		{
			ClientSocket Client;

			public ReceiveEventArgs(ClientSocket so)
			{
				this.Client = so;

				// The receive buffer holds BufferLength bytes. Larger packets are rebuilt across
				// several reads in TotalBuffer.
				this.SetBuffer(new byte[BufferLength], 0, BufferLength);
				this.Completed += new EventHandler<SocketAsyncEventArgs>(ReceiveSocketAsyncEventArgs_Completed);

				// Receiving starts in the constructor. The Sock setter creates this object only
				// after the socket field is set.
				this.RunReceiveData();
			}

			public void RunReceiveData()
			{
				if(!Client.Sock.ReceiveAsync(this))
				{
					ReceiveSocketAsyncEventArgs_Completed(Client.Sock, this);
				}
			}

			private byte[] TotalBuffer;

			/// <summary>
			/// 如果服务器关闭连接，则此函数中的某一路径将关闭客户端连接。
			/// </summary>
			void ReceiveSocketAsyncEventArgs_Completed(object sender, SocketAsyncEventArgs e)
			{
                // Once the client is destroyed, the receive loop stops and is not armed again.
                if(Client.Is销毁)
                {
                    return;
                }

				// Bytes are parsed only when the read was error-free and CreateTotalBuffer has
				// enough bytes to try a packet.
				if(this.CheckErrorAsync(e))
				{
					if(CreateTotalBuffer(e))
					{
						this.OnDataReceivedAsync();
					}
				}
				else if(Client.Sock.Connected == false)
				{
					// After a failed read on a socket that is gone, the pending request is failed
					// on the main thread. The second IsQuerying check covers a reply that finished
					// it in the meantime.
					if(Client.IsQuerying)
					{
						Invoker.Async(() =>
						{
							if(Client.IsQuerying)
							{
								Client.处理数据包(null);
							}
						});
					}
				}

				if(Client.Sock.Connected == true)
				{
					RunReceiveData();		// 只要套接字可以接受，就要保证始终再次异步接收。
				}
			}

			private void OnDataReceivedAsync()
			{
				Client.LastSessionTickCount = Environment.TickCount;
				while(true)
				{
					if(TotalBuffer == null)
					{
						return;
					}

					// FromBuffer takes the buffer by reference and removes what it parses, so one
					// read can yield several packets. The loop ends once TotalBuffer is null.
					var tp = TransferPacket.FromBuffer(ref TotalBuffer);

					if(tp == null)
					{
						Invoker.Wait(Gbl.Error, "TransferPacket.FromBuffer 返回 null");
						return;
					}

					// Cleared for every parsed packet, so the download flag reflects only the
					// latest packet.
					Client.Is正在下载资源 = false;
					if(tp.Is系统包)
					{
						// Returns with the partial bytes kept in TotalBuffer. The next read
						// appends to them.
						if(tp.Is数据长度不足)
						{
							return;
						}

						// Test-connection answers only show the link is alive and are otherwise
						// dropped.
						if(tp.Is测试连接)
						{
							continue;
						}
						else if(tp.Is正在下载资源)
						{
							// While this flag is set, Worker_WaitAndDisplayMsg keeps waiting
							// without sending test packets. Any bytes after this packet wait in
							// TotalBuffer until the next read.
							Client.Is正在下载资源 = true;
							Client.On正在下载资源Async(tp);
							return;
						}
						else if(tp.Is解释数据错误)
						{
							this.On解释数据错误Async(tp);
							return;
						}
						else
						{
							Invoker.Async(() =>
							{
								Client.处理系统包(tp);
							});
						}
					}
					else
					{
						Console.WriteLine("接收到：" + tp.Root.ToString(500));
						Invoker.Async(() =>
						{
							Client.处理数据包(tp);
						});
					}
				}
			}

			protected virtual void On解释数据错误Async(TransferPacket tp)
			{
				Invoker.Wait(() =>
				{
					Client.Send错误反馈(tp.SysMessage);
				});
			}

			private bool CreateTotalBuffer(SocketAsyncEventArgs e)
			{
				if(TotalBuffer == null)
				{
					// A new packet must begin with DefaultHead. A chunk with any other head is
					// logged and dropped, and TotalBuffer stays null.
					int head = Gbl.Bytes2Int(Buffer);
					if(head != TransferPacket.DefaultHead)
					{
						Console.WriteLine("接收到非法标签头(Head=" + head.ToString("X8") + ",BufferLength=" + Buffer.Length + ")");
						return false;
					}
					TotalBuffer = new byte[e.BytesTransferred];
					Array.Copy(Buffer, TotalBuffer, e.BytesTransferred);

					// Under 8 bytes is kept, but not parsed until more bytes arrive.
					if(TotalBuffer.Length < 8)
					{
						return false;
					}
				}
				else
				{
					// Concatenates the bytes, so 5 bytes kept plus 100 received give a 105-byte
					// buffer.
					byte[] newBuffer = new byte[TotalBuffer.Length + e.BytesTransferred];
					TotalBuffer.CopyTo(newBuffer, 0);
					Array.Copy(Buffer, 0, newBuffer, TotalBuffer.Length, e.BytesTransferred);
					TotalBuffer = newBuffer;
				}
				return true;
			}

			private bool CheckErrorAsync(SocketAsyncEventArgs e)
			{
				if(LastOperation != SocketAsyncOperation.Receive)
				{
					Client.Invoke("接收失败: LastOperation!=Receive");
					return false;
				}

				if(e.SocketError != SocketError.Success)
				{
					// A reset, any other socket error or a zero-byte read closes the connection
					// with a reason, which raises AccidentClosed.
					if(e.SocketError == SocketError.ConnectionReset)
					{
						Client.CloseAccidentlyAsync("远程计算机已重置。" + Client.Name2);
					}
					else if(e.SocketError == SocketError.OperationAborted)
					{
						if(!Client.Is关闭)
						{
							// Under Mono this can run after the client has connected again on a new
							// socket: only the socket of this receive is closed.
							Invoker.Wait(() => { if(Client.ReceiveArgs == this) Client.Close(); });
						}
					}
					else
					{
						Client.CloseAccidentlyAsync("接收数据时发生错误(将关闭连接)：" + Client.Name2 + e.SocketError);
					}
					return false;
				}

				// Zero bytes with no error means the server ended the connection.
				if(e.BytesTransferred == 0)
				{
					Client.CloseAccidentlyAsync("服务器正在主动关闭了连接。" + Client.Name2);
					return false;
				}

				if(Buffer == null)
				{
					Client.Invoke("接收过程中没有数据(Buffer==null)");
					return false;
				}

				return true;
			}
		}
		#endregion

		#region 套接字请求队列

		/// <summary>
		/// 请求管理器。在工作线程中按顺序逐个发送请求并等待服务器回应。
		/// </summary>
		protected class QueryWorkerQueue
		{
			#region 处理结果

			/// <summary>
			/// 表示处理的对象。
			/// </summary>
			public class QueryResult : IAsyncResult
			{
				/// <summary>
				/// Order of a request's progress: queued, next to send, sent, test packet sent
				/// after a slow wait, marked slow, done.
				/// </summary>
				public enum State
				{
					未发送, 准备发送, 已发送, 已发送测试连接, 缓慢, 已完成
				}

				public State Status;
				public QueryResult鼠标State 鼠标Status;
				public QueryResult信息State 信息Status;

				/// <summary>
				/// 主线程通知工作线程请求已完成。
				/// </summary>
				public System.Threading.Mutex Mutex主线程通知工作线程;

				/// <summary>
				/// 工作线程通知主线程。
				/// </summary>
				public System.Threading.Mutex Mutex工作线程通知主线程;

				Action<PkElm> Callback;
				public TransferPacket SourcePacket { get; private set; }
				/// <summary>
				/// The first letter of the command picks the handling. m requests may be dropped
				/// when slow, n requests show the wait cursor and layer, p requests show no layer,
				/// and q requests get two test rounds before they count as slow.
				/// </summary>
				public bool Is可忽略m { get { return SourcePacket.Root.Doc.Cmd.StartsWith("m"); } }
				public bool Is请求等待n { get { return SourcePacket.Root.Doc.Cmd.StartsWith("n"); } }
				public bool Is频繁的请求p { get { return SourcePacket.Root.Doc.Cmd.StartsWith("p"); } }
				public bool Is默认请求q { get { return SourcePacket.Root.Doc.Cmd.StartsWith("q"); } }

				/// <summary>
				/// 初始化类的新实例。
				/// </summary>
				public QueryResult(System.Threading.Mutex mutex工作线程通知主线程, TransferPacket srcPacket, Action<PkElm> callback)
				{
					Gbl.Assert在主线程中运行();

					SourcePacket = srcPacket;
					Callback = callback;
					Mutex工作线程通知主线程 = mutex工作线程通知主线程;
					// Created owned by the main thread. Only the main thread can release it, which
					// is what wakes the worker.
					Mutex主线程通知工作线程 = new Mutex(true);
				}

				public void OnQueryCallback(TransferPacket tp)
				{
					// IsCompleted makes the callback run at most once, however many paths finish
					// the request.
					if(this.IsCompleted)
					{
						return;
					}
					this.IsCompleted = true;

					// A mutex can only be released by its owner. This releases the one created by
					// the current thread: the main-thread one wakes the waiting worker.
					if(Gbl.Is在主线程中运行)
					{
						this.Mutex主线程通知工作线程.ReleaseMutex();
					}
					else
					{
						this.Mutex工作线程通知主线程.ReleaseMutex();
					}

					// 执行提示信息可能导致套接字异常，请调用回调之前置标识。
					BelsaVo.Gbl.Call(Callback, tp == null ? null : tp.Root);
				}

				#region IAsyncResult 成员

				public object AsyncState
				{
					get { return SourcePacket; }
				}

				public System.Threading.WaitHandle AsyncWaitHandle
				{
					get { return Mutex工作线程通知主线程; }
				}

				public bool CompletedSynchronously
				{
					get { return false; }
				}

				public bool IsCompleted { get; set; }

				#endregion
			}

			public enum QueryResult鼠标State
			{
				默认,
				已显示Starting光标,
				已显示Wait光标
			}

			public enum QueryResult信息State
			{
				默认,
				已提示DEBUG信息,
				已提示PROMPT信息
			}

			#endregion

			/// <summary>
			/// 父套接字。
			/// </summary>
			ClientSocket Client;

			/// <summary>
			/// 处理信息的线程。
			/// </summary>
			public Thread WorkerThread;

			#region IO

			IDisplayBox QueryUI
			{
				get { return Client.MessageUI; }
			}

			/// <summary>
			/// 是否正在请求数据。
			/// </summary>
			public bool IsQuerying
			{
				get { return Contents.Count > 0; }
			}

			/// <summary>
			/// 关闭队列工作线程。
			/// </summary>
			public void Dispose()
			{
				if(this.WorkerThread != null)
				{
					this.WorkerThread.Abort();
					this.WorkerThread = null;
				}
			}

			#endregion

			#region 初始化与执行

			/// <summary>
			/// 请求队列。
			/// </summary>
			Queue<QueryResult> Contents = new Queue<QueryResult>();

			/// <summary>
			/// 锁定工作线程同步访问。
			/// </summary>
			object Locker = new object();

			/// <summary>
			/// 工作线程的信号量。
			/// </summary>
			Queue<Mutex> WorkerMutexes = new Queue<Mutex>();

			/// <summary>
			/// 初始化一个句柄队列。
			/// </summary>
			/// <param name="client">父套接字。</param>
			public QueryWorkerQueue(ClientSocket client)
			{
				Client = client;
				// The worker starts right away and fills the mutex pool that BeginQuery takes
				// from.
				WorkerThread = Invoker.RunWorker(Worker);
			}

			/// <summary>
			/// 从主线程调用。
			/// </summary>
			public void OnReceivedData(TransferPacket tp)
			{
				Gbl.Assert在主线程中运行();

				QueryResult qr;
				lock(Contents)
				{
					// Replies always belong to the head of the queue. The worker, not this method,
					// removes the head once its wait ends.
					if(Contents.Count == 0)
					{
						return;
					}
					qr = Contents.Peek();
				}

				if(tp == null)
				{
					On请求完成(qr, null);
					return;
				}

				// Each reply's command must start with its request's command, so request "qA"
				// accepts "qA" or "qAB". Other replies are logged and dropped, and the request
				// keeps waiting.
				if(tp.Root.Doc.Cmd.StartsWith(qr.SourcePacket.Root.Doc.Cmd) == false)
				{
					Console.WriteLine("接收到的数据包：{0} 与请求包：{1} 协议不一致", tp.Root.Doc.Cmd, qr.SourcePacket.Root.Doc.Cmd);
					return;
				}
				Gbl.Call(() => { On请求完成(qr, tp); });
			}

			/// <summary>
			/// 向队列中添加队列信息。
			/// </summary>
			public void BeginQuery(TransferPacket tp, Action<PkElm> callback)
			{
				Gbl.Assert在主线程中运行();

				// An empty pool means the worker has not yet refilled it. The UI is pumped up to
				// five times before giving up.
				if(this.WorkerMutexes.Count == 0)
				{
					if(!tp.Root.NodeName.StartsWith("q"))		// 对于q类请求，不弹出提示。
					{
						Client.Prompt("请求繁忙" + Client.Name2 + "，请稍候......");
					}

					// 等待队列允许
					int deadLimit = 5;		// 等待队列的时间，如果此值用尽就报错。

					var page = Client.Page;
					if(page != null)
					{
						page.Cursor.SetWait();
					}

					while(WorkerMutexes.Count == 0  &&  !Client.Is销毁)
					{
						System.Windows.Forms.Application.DoEvents();
						if(--deadLimit == 0)
						{
							break;
						}
					}

					if(page != null)
					{
						page.Cursor.EndWait();
					}

					// deadLimit reaches 0 only when all five passes found no mutex. Then the
					// request fails at once with a null reply.
					if(deadLimit == 0)
					{
						Client.Prompt("网络繁忙，无法请求 " + tp.SysKey);
						if(callback != null)
						{
							callback(null);
						}
						return;
					}
				}

				Mutex worMutex;
				lock(WorkerMutexes)
				{
					worMutex = WorkerMutexes.Dequeue();
				}
				var qr = new QueryResult(worMutex, tp, callback);

				// 将此记录排队，运行队列上的下一个包裹，或者开始执行此包裹（如果当前没有处理任何包裹）。
				QueryResult oldQr = null;
				QueryResult current;
				// Adding the new request to a queue whose head is marked 缓慢 removes that head, so
				// it can be failed below. The new request then takes over.
				lock(Contents)
				{
					if(Contents.Count > 0)
					{
						current = Contents.Peek();
						if(current.Status == QueryResult.State.缓慢)
						{
							oldQr = Get之前缓慢的请求();
						}
					}
					else
					{
						current = qr;
					}
					Contents.Enqueue(qr);
				}

				// A queued request stays 未发送 only when the queue was empty, and then the worker is
				// idle. The worker holds Locker until it calls Monitor.Wait, so Enter blocks until
				// then, and the pulse cannot be missed.
				if(current.Status == QueryResult.State.未发送)
				{
					current.Status = QueryResult.State.准备发送;

					// 通知工作线程继续工作。
					Monitor.Enter(Locker);
					Monitor.Pulse(Locker);
					Monitor.Exit(Locker);
				}
				if(oldQr != null)
				{
					// The dropped slow request completes with null. The worker waiting on it
					// wakes, finds it no longer at the head, and moves to the new request.
					this.On请求完成(oldQr, null);
				}
			}

			/// <summary>
			/// 如果存在缓慢的请求则立即移除且返回这个缓慢请求。
			/// </summary>
			QueryResult Get之前缓慢的请求()
			{
				// Removes the head only when it is marked 缓慢, and returns null otherwise.
				if(Contents.Count == 0)
				{
					return null;
				}
				var qr = Contents.Peek();
				if(qr.Status == QueryResult.State.缓慢)
				{
					return Contents.Dequeue();
				}

				return null;
			}

			/// <summary>
			/// 在完成当前请求过程中（无论是超时提示完成还是回复），先关闭鼠标请求状态，然后继续调用回调。
			/// </summary>
			void On请求完成(QueryResult qr, TransferPacket tp)
			{
				var page = Client.Page;
				// Cursor changes are undone to match 鼠标Status. In 内嵌 mode no cursor or layer is
				// touched.
				if(page != null  &&  !Client.Is内嵌方式下载资源)
				{
					if(page.Layer != null)
					{
						page.Layer.Visible = false;
					}
					
					if(qr.鼠标Status == QueryResult鼠标State.已显示Starting光标)
					{
						page.Cursor.EndStarting();
					}
					else if(qr.鼠标Status == QueryResult鼠标State.已显示Wait光标)
					{
						page.Cursor.EndWait();
					}
				}
				qr.OnQueryCallback(tp);
			}

			/// <summary>
			/// 维护传输队列。
			/// </summary>
			void Worker()
			{
				Thread.CurrentThread.Name = "工作线程：" + typeof(QueryWorkerQueue).ToString();

				lock(Locker)
				{
					while(true)
					{
						// The worker keeps up to three mutexes, each created owned by itself. They
						// become Mutex工作线程通知主线程 of later requests.
						while(WorkerMutexes.Count < 3)
						{
							lock(WorkerMutexes)
							{
								WorkerMutexes.Enqueue(new Mutex(true));
							}
						}

						// Pulse wakes any BeginQuery waiting on Locker. Wait releases Locker until
						// the next request arrives in an empty queue.
						Monitor.Pulse(Locker);
						Monitor.Wait(Locker);

						QueryResult qr;

						while(true)
						{
							// Send and state change happen under the queue lock. Requests
							// therefore go out one at a time, in queue order.
							lock(Contents)
							{
								qr = Contents.Peek();
								qr.Status = QueryResult.State.已发送;
								Client.SendAsync(qr.SourcePacket);
							}

							Worker_WaitAndDisplayMsg(qr);

							// A request removed from the head by BeginQuery is not removed again.
							// The loop continues with whatever is at the head now.
							lock(Contents)
							{
								if(Contents.IndexOf(qr) == 0)
								{
									Contents.Dequeue();
								}

								if(Contents.Count == 0)
								{
									break;
								}
								else
								{
									qr = Contents.Peek();
									qr.Status = QueryResult.State.准备发送;
								}
							}

							// Refills one mutex per completed request, topping the pool back
							// toward three.
							if(WorkerMutexes.Count < 3)
							{
								lock(WorkerMutexes)
								{
									WorkerMutexes.Enqueue(new Mutex(true));
								}
							}
						}
					}
				}
			}

			void Worker_WaitAndDisplayMsg(QueryResult qr)
			{
				if(!Client.Is内嵌方式下载资源)
				{
					Worker_开始时(qr);
				}

				bool b;
				while(true)
				{
					// Waits in 10-second slices. A true result means the main thread completed the
					// request.
					b = qr.Mutex主线程通知工作线程.WaitOne(10000);

					if(b)		// 已收到服务器的回应，继续下一个请求。
					{
						return;
					}

					if(Client.Is关闭)
					{
						return;     // 套接字被异常关闭。不必再循环请求了。
					}

					if(!Contents.Contains(qr))
					{
						return;		// 请求已不在队列中。
					}

					// After each silent 10 seconds, a test packet is sent unless the server
					// reported a download. A failed send or a lost connection fails the request. A
					// live connection keeps it waiting.
					if(!Client.Is正在下载资源)
					{
						if(!Client.Is内嵌方式下载资源)
						{
							Worker_缓慢时(qr);
						}

						if(!Client.SendAsync(TransferPacket.测试连接) || !Client.Is已连接)
						{
							Invoker.Async(() =>
							{
								On请求完成(qr, null);
							});
							return;
						}

						Console.WriteLine("请求 " + qr.SourcePacket + " 超时(10s)，且测试连接正常，继续等待服务器回应。");
					}
				}
			}

			void Worker_开始时(QueryResult qr)
			{
				Invoker.Async(() =>
				{
					var page = Client.Page;
					if(page != null  &&  !page.IsDisposed)
					{
						// n requests get the wait cursor and the layer, p requests only the
						// starting cursor, and all others the starting cursor and the layer. The
						// recorded state tells On请求完成 which cursor to end.
						if(qr.Is请求等待n)
						{
							page.Cursor.SetWait();
							qr.鼠标Status = QueryResult鼠标State.已显示Wait光标;

							if(page.Layer != null)
							{
								page.Layer.Visible = true;
							}
						}
						else
						{
							if(qr.Is频繁的请求p)
							{
								page.Cursor.SetStarting();
								qr.鼠标Status = QueryResult鼠标State.已显示Starting光标;
							}
							else
							{
								page.Cursor.SetStarting();
								qr.鼠标Status = QueryResult鼠标State.已显示Starting光标;
								if(page.Layer != null)
								{
									page.Layer.Visible = true;
								}
							}
						}
					}
				});
			}

			/// <summary>
			/// 10秒钟没有回应时的报警响应。
			/// </summary>
			void Worker_缓慢时(QueryResult qr)
			{
				#region 确定状态

				// After the first slow round, an m request becomes 缓慢. A q request becomes 已发送测试连接
				// first and 缓慢 one round later. Other requests never become 缓慢, so BeginQuery
				// never drops them.
				if(qr.Is可忽略m)
				{
					if(qr.Status == QueryResult.State.已发送)
					{
						qr.Status = QueryResult.State.缓慢;
					}
				}
				else if(qr.Is默认请求q)
				{
					if(qr.Status == QueryResult.State.已发送)
					{
						qr.Status = QueryResult.State.已发送测试连接;
					}
					else if(qr.Status == QueryResult.State.已发送测试连接)
					{
						qr.Status = QueryResult.State.缓慢;
					}
				}
				#endregion

				Invoker.Async(() =>
				{
					Client.Prompt("网络缓慢，等待服务器回应......");
				});
			}

			public override string ToString()
			{
				if(Contents.Count == 0)
				{
					return "没有请求";
				}
				string msg = null;
				foreach(var qr in Contents)
				{
					Gbl.AddMsgSeperateComma(ref msg, qr.SourcePacket.ToString());
				}

				return "正在请求：" + msg;
			}
			#endregion
		}

		#endregion

		#region 连接控制类

		protected class ConnectUiManager
		{
			ClientSocket Client;
			public bool IsReconnectted;

			public bool ConnectFinished { get; private set; }
			public IDisplayBox QueryUI
			{
				get { return Client.MessageUI; }
			}

			public ConnectUiManager(ClientSocket so)
			{
				this.Client = so;
				// true means no connect attempt is running. StartConnect_Initialize sets it false
				// until OnConnectCallback ends the attempt.
				this.ConnectFinished = true;
			}

			#region 连接过程处理

			Action ConnectCallbackIfSuccess;
			Action ConnectCallbackIfFail;
			Thread ControlWorking;

			public void StartConnect_Initialize(Action callbackIfSuccess, Action callbackIfFail)
			{
				this.ConnectCallbackIfSuccess = callbackIfSuccess;
				this.ConnectCallbackIfFail = callbackIfFail;
				this.ConnectFinished = false;

				Client.Status = SocketState.正在连接;
			}

			/// <summary>
			/// 启动连接。
			/// </summary>
			public void StartConnect(Action callbackIfSuccess, Action callbackIfFail = null)
			{
				// 初始化连接控制对象
				this.StartConnect_Initialize(callbackIfSuccess, callbackIfFail);

				// 杀掉上次连接控制线程
				if(ControlWorking != null)
				{
					// Only the watchdog of an earlier attempt is aborted. An earlier connect
					// thread still running later reaches OnConnectCallback, which closes its
					// socket once ConnectFinished is set.
					ControlWorking.Abort();
					ControlWorking = null;
				}


				#region 执行连接工作

				System.Net.Sockets.Socket so = null;
				// Blocking connects run on a worker thread. Failing reserve hosts are removed and
				// another draw is made. A failure on the main host ends with a null socket.
				Invoker.RunWorker(() =>
					{   
						while(true)
						{
							connectUrl = DzMainUrl;
							var dnsList = this.Client.Reserve_DnsList;
							if(this.Client.Reserve_DnsList.Count > 0)
							{
                                int total = 100;
                                foreach(int i in dnsList)
                                {
                                    total += i;
                                }

								// The main host has weight 100. For reserve weights a=30 and b=20,
								// total is 150: a draw of 40 is reduced to 10 past a and picks b,
								// while 120 passes both and keeps the main host.
								int rand = Gbl.Rand(total);

								foreach(string dns in dnsList.Keys)
								{
									if(dnsList[dns] > rand)
									{
										connectUrl = dns;
										break;
									}
									rand-= dnsList[dns];
								}
							}

							try
							{
								so = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
								so.Connect(connectUrl, this.Client.Port);
							}
							catch(System.Net.Sockets.SocketException e)
							{
								Console.WriteLine(connectUrl + "连接失败：" + e.Message);
								if(connectUrl == DzMainUrl)
								{
									so = null;
									break;
								}
								else
								{
									dnsList.Remove(connectUrl);
									continue;
								}
							}
							catch(Exception e)
							{
								Console.WriteLine(connectUrl + "连接失败：" + e.Message);
								if(connectUrl == DzMainUrl)
								{
									so = null;
									break;
								}
								else
								{
									dnsList.Remove(connectUrl);
									continue;
								}
							}
							break;
						}

						Invoker.Async(() => this.OnConnectCallback(so));
					}
				);

				// The watchdog runs alongside the connect thread and can end the attempt with a
				// null socket.
				ControlWorking = Invoker.RunWorker(Worker);

				#endregion
			}

			string connectUrl;
			void Worker()
			{
				try
				{
					string s = null;
					do
					{
						// Each 15-second period is extended while connectUrl changes, meaning
						// another host is being tried. A period with no change ends the attempt as
						// failed.
						s = connectUrl;

						if(QueryUI == null)
						{
							Thread.Sleep(15000);
						}
						else
						{
							Thread.Sleep(1200);

							if(this.ConnectFinished)
							{
								this.ControlWorking = null;
								return;
							}

							Thread.Sleep(13800);
						}

						if(this.ConnectFinished)
						{
							this.ControlWorking = null;
							return;
						}
					} while(s != connectUrl);

					// The check is repeated on the main thread, because the real result may have
					// arrived in between.
					if(!this.ConnectFinished)
					{
						Invoker.Async(() =>
						{
							if(!this.ConnectFinished)
							{
								this.OnConnectCallback(null);
							}
						});
					}
					this.ControlWorking = null;
				}
				catch(ThreadAbortException)		// 连接成功后立即退出
				{
				}
			}

			public void OnConnectCallback(System.Net.Sockets.Socket so)
			{
				Gbl.Assert在主线程中运行();

				// *必须保证调用代码只发生一次*
				if(this.ConnectFinished)
				{
					// Each attempt finishes once. A socket delivered after a cancel or timeout is
					// closed and dropped.
					if(so != null)
					{
						so.Close();
					}
					return;
				}

				#region 结束等待窗口

				// The watchdog is stopped first, so it cannot fail an attempt that has already
				// finished.
				if(ControlWorking != null)
				{
					ControlWorking.Abort();
					ControlWorking = null;
				}
				#endregion

				// A destroyed client returns before ConnectFinished is set, and no callback of
				// this attempt runs.
				if(Client.Is销毁)
				{
					return;
				}

				#region 处理连接结果

				// A null socket does not replace the old one, because the setter ignores null.
				Client.Sock = so;
				if(so == null)
				{
					Client.Status = SocketState.已关闭;
				}
				else if(Client.Is关闭)
				{
					Client.Error("在成功连接后，服务器又复位失去连接了。如有需要，请联系我们的技术客服。");
					Client.Sock = null;
				}
				else
				{
					// 发送登录请求。
					var tp = IsReconnectted ? TransferPacket.登录请求_Reconnect() : TransferPacket.登录请求;
					// The connection counts as made only once the login packet has been sent.
					// Until then Status stays 正在连接.
					if(!Client.SendAsync(tp))
					{
						Client.Error("无法发送“登录请求”信息");
						if(Client.Sock != null)
						{
							Client.Sock.Shutdown(SocketShutdown.Both);
							Client.Sock.Close();
						}
					}
					else
					{
						Client.Status = SocketState.已连接;
						Console.WriteLine("Send登录请求 成功(" + tp.SysMessage +")");
					}
				}
				#endregion

				// 启动成功或者失败的委托。
				this.ConnectFinished = true;
				// Callbacks are cleared afterwards, so the callbacks of one attempt never run
				// twice.
				if(Client.Is已连接)
				{
					Gbl.Call(ConnectCallbackIfSuccess);
				}
				else if(ConnectCallbackIfFail == null)
				{
					Client.Error(SV.由于网络的原因_您目前未能通过网络连接到服务器_请稍后再重试);
				}
				else
				{
					ConnectCallbackIfFail();
				}

				ConnectCallbackIfFail = null;
				ConnectCallbackIfSuccess = null;
			}

			/// <summary>
			/// 当用户在登录窗口按下“取消登录”按钮时调用，用于取消之前的等待。
			/// </summary>
			public void OnUserCancel()
			{
				// Cancelling finishes the attempt as failed. The connect thread keeps running, and
				// its late socket is closed on arrival.
				if(ControlWorking != null)
				{
					ControlWorking.Abort();
					ControlWorking = null;
				}
				OnConnectCallback(null);
			}
			#endregion
		}
		#endregion
	}
}
