/*
 * Runs SQL Server work for a UI on one background worker thread, queuing requests and handing
 * results back through callbacks. Each public Execute method builds a command or SQL string on the
 * shared connection Cnn, wraps it in a BaseData subclass and calls Run. Run reopens a closed
 * connection if needed, then enqueues the request. The worker runs queued requests one at a time
 * in arrival order. Meanwhile a second watcher thread shows busy cursors and prompts, and repeats
 * a slow-network notice each time a request outlasts its timeout. Each result, or null on failure,
 * goes to On请求完成, which restores the cursor, updates Status and calls the request's callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;

namespace BelsaVo
{
    /// <summary>
    /// 异步访问SQL Server数据库的类。
    /// </summary>
    public partial class AsyncSql : Component
    {
        /// <summary>
        /// Server name that the short constructor puts into Data Source; "." is its starting value.
        /// </summary>
        [BelsaVoConfig]
        static public string DataSource = ".";
        /// <summary>
        /// AsyncSql.ApplicationName存放缺省的AsyncSql构造函数所使用的连接串中的应用程序名，不设置的时候将有默认值。
        /// </summary>
        [BelsaVoConfig]
        static public string ApplicationName = null;
        /// <summary>
        /// Used when the short constructor gets no catalog. Unlike the neighbouring settings it
        /// carries no BelsaVoConfig attribute.
        /// </summary>
        static public string InitialCatalog = null;
        /// <summary>
        /// AsyncSql.ConnectionUserID存放数据库用户名，作为AsyncSql构造函数的缺省参数。
        /// </summary>
        [BelsaVoConfig]
        static public string ConnectionUserID;
        /// <summary>
        /// Password that the short constructor passes on; when it stays null, the long constructor
        /// substitutes its own value.
        /// </summary>
        [BelsaVoConfig]
        static public string ConnectionPassword;

        /// <summary>
        /// Passes the static settings to the full constructor; a null initialCatalog argument falls
        /// back to the static InitialCatalog.
        /// </summary>
        public AsyncSql(IDisplayBox messageUI, string initialCatalog = null)
            : this(messageUI, ApplicationName, DataSource, initialCatalog ?? InitialCatalog, ConnectionUserID, ConnectionPassword) { }

        /// <summary>
        /// AsyncSql构造函数确保封装SqlConnection是可执行的。也确保SqlCommand可以引用Cnn，使执行方法只需要传入Command的SQL语句。
        /// </summary>
        /// <param name="dataSource">服务器的名字，空间名/实例名，网络地址，一般为常量“.”，有一些局域网可能不是。</param>
        /// <param name="initialCatalog">数据库名。</param>
        /// <param name="userID">连接服务用户名。</param>
        /// <param name="pwd">用户密码</param>
        public AsyncSql(IDisplayBox messageUI, string applicationName, string dataSource, string initialCatalog, string userID, string pwd)
        {
            // MultipleActiveResultSets is set so a reader can stay open on Cnn while later
            // commands run on the same connection. When pwd is null, a password built from
            // userID is used instead.
            string s = "MultipleActiveResultSets=true;Connect Timeout=15;Persist Security Info=True;UID=" + userID + ";PWD=" + (pwd ?? "PASSWORD_PREFIX_PLACEHOLDER" + userID) + ";";
            // The optional parts are prepended, so Data Source always comes first, followed by any
            // Initial Catalog, then any Application Name, then the fixed options. For example,
            // catalog X and application Y give "Data Source=.;Initial Catalog=X;Application
            // Name=Y;MultipleActiveResultSets=true;...".
            if (applicationName != null)
                s = "Application Name=" + applicationName + ";" + s;
            if(initialCatalog != null)
                s = "Initial Catalog=" + initialCatalog + ";" + s;
            s = "Data Source=" + dataSource + ";" + s;

            Initialize(s, messageUI);
        }

        /// <summary>
        /// Sets MessageUI and Cnn before creating ExecuteManager, because the queue's constructor
        /// starts the worker and watcher threads, which read Asql.
        /// </summary>
        private void Initialize(string cnnString, IDisplayBox messageUI)
        {
            MessageUI = messageUI;
            Cnn = new SqlConnection(cnnString);
            // Keeps Status in step with the real connection state. The handler runs through
            // Invoker.Wait, so the thread that changes the state waits until Status is updated.
            Cnn.StateChange += delegate
            {
                Invoker.Wait(delegate
                {
                    if (Cnn == null) return;
                    switch (Cnn.State)
                    {
                        case ConnectionState.Closed:
                            // During Dispose, Status is already 已销毁 when Cnn.Close fires this
                            // event, so the check stops the close from overwriting it with 已关闭.
                            if (Is销毁)
                                return;
                            Status = SqlState.已关闭;
                            break;
                        case ConnectionState.Connecting:
                            Status = SqlState.正在连接;
                            break;
                        case ConnectionState.Open:
                            Status = SqlState.就绪;
                            break;
                    }
                });
            };
            ExecuteManager = new ExecuteWorkerQueue(this);
        }

        /// <summary>
        /// Opens Cnn on the calling thread and returns false instead of throwing. SQL errors are
        /// reported through InvokeError, so a worker thread can call this.
        /// </summary>
        public bool Open()
        {
            try
            {
                Cnn.Open();
                return true;
            }
            catch (SqlException ex)
            {
                InvokeError(Gbl.GetExceptionMsg(ex));
                return false;
            }
            catch (Exception ex)
            {
                // On an AccessViolationException, this starts cmd.exe with the given argument
                // string without a window, ignores any failure to start it, and shows a restart
                // message instead of the usual error.
                if (ex is AccessViolationException)
                {
                    try
                    {
                        Process process = new Process();
                        process.StartInfo = new System.Diagnostics.ProcessStartInfo("cmd.exe", "netsh winsock reset");
                        //是否在不创建窗口的情况下启动进程   
                        process.StartInfo.CreateNoWindow = true;
                        process.Start();//启动程序   
                    }
                    catch
                    {

                    }

                    Gbl.Show("数据库连接异常，系统已做修复，请重启电脑重试。");
                    return false;
                }
                InvokeError(Gbl.GetExceptionMsg(ex));
                return false;
            }
        }


        /// <summary>
        /// Opens the connection on a worker thread and reports the outcome through the callbacks.
        /// If Status is anything but 已关闭, including 就绪 or 正在连接, the fail callback runs at once and
        /// nothing is opened.
        /// </summary>
        public void Open(Action callbackIfSuccess, Action callbackIfFail = null)
        {
            Gbl.Assert在主线程中运行();
            if (Status != SqlState.已关闭)
            {
                Gbl.Call(callbackIfFail);
                return;
            }
            // This OpenData is never queued. It is used only to drive the busy cursor and prompt
            // through On请求开始时Async and On请求完成, and its callback is null.
            ExecuteWorkerQueue.OpenData od = new ExecuteWorkerQueue.OpenData(ExecuteManager, null);
            Invoker.RunWorker(delegate
            {
                od.On请求开始时Async();
                bool rt = Open();
                Invoker.Async(delegate
                {
                    // Completing with true, a non-null result, lets the default-request path show
                    // PromptOK and set Status to 就绪 before the callbacks run.
                    od.On请求完成(true);
                    if (rt)
                        Gbl.Call(callbackIfSuccess);
                    else
                    {
                        // With no fail callback, a generic connection error is shown. Requests
                        // that Run was reopening for are then never queued, and their callbacks
                        // are not called.
                        if (callbackIfFail == null)
                            Error("无法连接到数据服务器，请检查你的网络设置。");
                        else
                            callbackIfFail.Invoke();
                    }
                });
            });
        }

        protected ExecuteWorkerQueue ExecuteManager;
        public string Name { get; set; }

        public SqlConnection Cnn { get; set; }
        public IDisplayBox MessageUI;
        public SqlState Status;
        /// <summary>
        /// Relies on the order of SqlState values: every state up to and including 正在连接 counts as
        /// closed. A new state added in between would change this test.
        /// </summary>
        public bool Is关闭
        {
            get { return Status <= SqlState.正在连接; }
        }
        public bool Is销毁
        {
            get { return Status == SqlState.已销毁; }
        }

        /// <summary>
        /// Marks the object as destroyed before anything else, so that late completions and
        /// StateChange events see Is销毁 and stop. It then aborts the two queue threads and closes
        /// Cnn through Invoker.Wait.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Status = SqlState.已销毁;
                ExecuteManager.Dispose();
                Invoker.Wait(delegate
                {
                    if (Cnn != null)
                    {
                        Cnn.Close();
                        Cnn.Dispose();
                        Cnn = null;
                    }
                });
            }
            base.Dispose(disposing);
        }

        #region 异步线程处理优化
        protected partial class ExecuteWorkerQueue
        {
            /// <summary>
            /// Records which message On请求开始时Async showed, so that On请求完成 knows whether a PromptOK
            /// should follow.
            /// </summary>
            public enum ExecuteData信息State
            {
                默认,
                已提示DEBUG信息,
                已提示PROMPT信息
            }
            /// <summary>
            /// Records which busy cursor was shown, so that On请求完成 ends the matching one.
            /// </summary>
            public enum ExecuteData鼠标State
            {
                默认,
                已显示Starting光标,
                已显示Wait光标
            }

            /// <summary>
            /// A single queued request. It holds the callback and the UI state set when it starts,
            /// plus the mutex the worker holds while running it. Subclasses supply
            /// WorkerExecuteAsync, which runs on the worker thread and must hand its result to
            /// On请求完成 through Invoker.Async.
            /// </summary>
            public abstract class BaseData
            {
                public bool Is缓慢;
                public ExecuteData鼠标State 鼠标Status;
                public ExecuteData信息State 信息Status;

                public AsyncSql Asql { get { return Queue.Asql; } }
                public ExecuteWorkerQueue Queue;
                public Action<object> Callback;

                public virtual string 请求信息 { get { return SqlState.正在装载数据 + "..."; } }
                protected String CmdPrefix;
                public Mutex WorkerMutex;
                public abstract void WorkerExecuteAsync();
                public BaseData Last缓慢的请求;

                #region Condition
                /// <summary>
                /// CmdPrefix selects the request kind: "m" may be abandoned once it runs slowly,
                /// "n" gets a longer 60-second watch, and null is the default request that shows a
                /// prompt.
                /// </summary>
                public bool Is可忽略m { get { return CmdPrefix == "m"; } }
                public bool Is请求等待n { get { return CmdPrefix == "n"; } }
                public bool Is默认请求q { get { return CmdPrefix == null; } }
                #endregion

                public BaseData(ExecuteWorkerQueue queue, Action<object> callback)
                {
                    Gbl.Assert在主线程中运行();

                    Queue = queue;
                    Callback = callback;
                    // If the request at the head of the queue has been flagged slow (only "m"
                    // requests are), it stays on the queue for the worker, but it is completed
                    // with a null result once this request is queued (see RunCore).
                    lock (queue.ExecuteList)
                    {
                        if (queue.ExecuteList.Count == 0)
                            return;
                        BaseData bd = queue.ExecuteList.Peek();
                        if (!bd.Is缓慢)
                            return;
                        Last缓慢的请求 = bd;
                    }
                }

                /// <summary>
                /// Does nothing once disposed. When the connection counts as closed, it first
                /// reopens it and queues the request only if the reopen succeeds.
                /// </summary>
                public void Run()
                {
                    if (Asql.Is销毁)
                        return;
                    if (!Asql.Is关闭)
                        RunCore();
                    else
                    {
                        Asql.Prompt("数据连接异常断开，正在尝试重新连接...");
                        Asql.Open(RunCore, null);
                    }
                }

                /// <summary>
                /// The running request stays at the head of ExecuteList until it finishes, so a
                /// count of 1 right after Enqueue means the worker was idle. Only then is it
                /// pulsed. Taking WorkerLocker here waits until the worker is inside Monitor.Wait,
                /// which prevents a missed wake-up.
                /// </summary>
                private void RunCore()
                {
                    lock (Queue.ExecuteList)
                    {
                        Queue.ExecuteList.Enqueue(this);
                        if (Queue.ExecuteList.Count == 1)
                            lock (Queue.WorkerLocker)
                            {
                                Monitor.Pulse(Queue.WorkerLocker);
                            }
                    }
                    // Completes the remembered slow request with null after this one is queued.
                    // The worker's later result for it is then dropped by the IsCompleted check.
                    if (Last缓慢的请求 != null)
                        Last缓慢的请求.On请求完成(null);
                }

                /// <summary>
                /// Runs on the watcher thread and posts the UI work through Invoker.Async. It does
                /// nothing unless Asql sits in a PageServiceBase container that is not disposed.
                /// </summary>
                public void On请求开始时Async()
                {
                    var page = Asql.Container as PageServiceBase;
                    if (page == null || page.IsDisposed)
                        return;
                    Invoker.Async(delegate
                    {
                        if (page.Layer != null)
                            page.Layer.Visible = true;
                        if (Is可忽略m) //m
                        {
                            page.Cursor.SetStarting();
                            鼠标Status = ExecuteData鼠标State.已显示Starting光标;
                            信息Status = ExecuteData信息State.已提示DEBUG信息;
                        }
                        else if (Is请求等待n) //n
                        {
                            page.Cursor.SetWait();
                            鼠标Status = ExecuteData鼠标State.已显示Wait光标;
                            信息Status = ExecuteData信息State.已提示DEBUG信息;
                        }
                        else
                        {
                            page.Cursor.SetWait();
                            鼠标Status = ExecuteData鼠标State.已显示Wait光标;
                            Asql.Prompt(请求信息);
                            信息Status = ExecuteData信息State.已提示PROMPT信息;
                        }
                    });
                }

                /// <summary>
                /// Runs once per request: a second call, such as the worker finishing a request
                /// already completed as slow, returns at once. It ends the cursor before the Is销毁
                /// check, so the cursor is restored even after disposal, but the callback is not
                /// called.
                /// </summary>
                public void On请求完成(Object result)
                {
                    if (IsCompleted) return;
                    IsCompleted = true;

                    var page = Asql.Container as PageServiceBase;
                    if (page != null)
                    {
                        if (page.Layer != null)
                            page.Layer.Visible = false;
                        if (鼠标Status == ExecuteData鼠标State.已显示Starting光标)
                            page.Cursor.EndStarting();
                        else if (鼠标Status == ExecuteData鼠标State.已显示Wait光标)
                            page.Cursor.EndWait();
                    }
                    if (Asql.Is销毁)
                        return;
                    // Only 已提示PROMPT信息 passes both tests, so PromptOK follows only a successful
                    // default request; "m" and "n" requests stay silent.
                    if (result != null && 信息Status != ExecuteData信息State.默认 && 信息Status != ExecuteData信息State.已提示DEBUG信息)
                        Asql.PromptOK(请求信息);
                    if (!Asql.Is关闭)
                        Asql.Status = SqlState.就绪;
                    Gbl.Call(Callback, result);
                }

                public bool CompletedSynchronously { get; set; }
                public bool IsCompleted { get; set; }
            }

            public partial class NonQueryData : BaseData
            {
                /// <summary>A failed request reaches the callback as -1, apart from 0 rows affected.</summary>
                public NonQueryData(ExecuteWorkerQueue queue, SqlCommand cmd, Action<int> callback)
                    : base(queue, r => Gbl.Call(callback, r == null ? -1 : (int)r)) { Cmd = cmd; }
                /// <summary>
                /// The command is created on Cnn by the Execute methods, and its CommandText is
                /// added to error messages by the worker.
                /// </summary>
                public SqlCommand Cmd { get; set; }
                public override string 请求信息 { get { return SqlState.正在提交数据 + "..."; } }
                public override void WorkerExecuteAsync()
                {
                    int n = Cmd.ExecuteNonQuery();
                    Invoker.Async<object>(On请求完成, n);
                }
            }

            public partial class ReaderData : BaseData
            {
                public ReaderData(ExecuteWorkerQueue queue, SqlCommand cmd, Action<SqlDataReader> callback)
                    : base(queue, r => Gbl.Call(callback, (SqlDataReader)r)) { Cmd = cmd; }
                /// <summary>
                /// The open reader goes to the callback unread, so the receiver must close it.
                /// MultipleActiveResultSets in the connection string lets later commands run while
                /// it is open.
                /// </summary>
                public SqlCommand Cmd { get; set; }

                public override void WorkerExecuteAsync()
                {
                    SqlDataReader dr = Cmd.ExecuteReader();
                    Invoker.Async(On请求完成, dr);

                }
            }

            public partial class TableData : BaseData
            {
                private string Sql;
                public TableData(ExecuteWorkerQueue queue, string sql, Action<object> callback) : base(queue, callback) { Sql = sql; }
                public override void WorkerExecuteAsync()
                {
                    // FillSchema followed by AddWithKey gives the table its column types and
                    // primary key before the data is filled in.
                    DataTable dt = new DataTable();
                    SqlDataAdapter da = new SqlDataAdapter(Sql, Asql.Cnn);
                    da.FillSchema(dt, SchemaType.Mapped);
                    da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    // Fill is serialized on the Cnn object; the same lock guards the DataSet fill
                    // in SetData.
                    lock (Asql.Cnn)
                    {
                        da.Fill(dt);
                    }
                    CompletedSynchronously = true;
                    Invoker.Async(On请求完成, dt);
                }
            }

            public partial class SetData : BaseData
            {
                private string Sql;
                public SetData(ExecuteWorkerQueue queue, string sql, Action<object> callback) : base(queue, callback) { Sql = sql; }
                public override void WorkerExecuteAsync()
                {
                    DataSet ds = new DataSet();
                    SqlDataAdapter da = new SqlDataAdapter(Sql, Asql.Cnn);
                    da.FillSchema(ds, SchemaType.Mapped);
                    da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    lock (Asql.Cnn)
                    {
                        da.Fill(ds);
                    }
                    CompletedSynchronously = true;
                    Invoker.Async(On请求完成, ds);
                }
            }

            public partial class OpenData : BaseData
            {
                public OpenData(ExecuteWorkerQueue queue, Action<object> callback) : base(queue, callback) { }
                public override string 请求信息 { get { return SqlState.正在连接 + "..."; } }
                /// <summary>
                /// When run from the queue, this opens the shared connection on the worker thread
                /// and completes with true.
                /// </summary>
                public override void WorkerExecuteAsync()
                {
                    Queue.Asql.Cnn.Open();
                    CompletedSynchronously = true;
                    Invoker.Async<object>(On请求完成, true);
                }
            }

            private AsyncSql Asql;

            /// <summary>
            /// Shared by the UI side (BaseData constructor, RunCore) and the worker, and guarded by
            /// lock(ExecuteList). The worker peeks the head to run it and dequeues only after it
            /// finishes.
            /// </summary>
            public Queue<BaseData> ExecuteList = new Queue<BaseData>();

            /// <summary>
            /// Starts both long-lived threads at once; each blocks on its own locker until there is
            /// work.
            /// </summary>
            public ExecuteWorkerQueue(AsyncSql asql)
            {
                Asql = asql;
                WorkerThread = Invoker.RunWorker(Worker);
                BackgroundThread = Invoker.RunWorker(Backgrounder);
            }

            public Thread WorkerThread;
            public Thread BackgroundThread;
            object WorkerLocker = new object();
            object BackgroundLocker = new object();
            BaseData CurrentData;
            /// <summary>
            /// Holds WorkerLocker for its whole life and releases it only inside Monitor.Wait. It
            /// sleeps until RunCore pulses it, then drains the queue and goes back to waiting once
            /// it is empty.
            /// </summary>
            private void Worker()
            {
                try
                {
                    lock (WorkerLocker)
                    {
                        Thread.CurrentThread.Name = "工作线程：AsyncSql-Work" + Asql.Name + "：" + DateTime.Now;

                        while (true)
                        {
                            Monitor.Pulse(WorkerLocker);
                            Monitor.Wait(WorkerLocker);
                            while (true)
                            {
                                Action doSomething = null;
                                BaseData bd = ExecuteList.Peek();
                                // The mutex is created already owned by the worker thread. The
                                // watcher's WaitOne on it therefore blocks until the worker
                                // releases it after the request ends.
                                bd.WorkerMutex = new Mutex(true);
                                // Hands the request to the watcher thread under BackgroundLocker.
                                // The watcher is waiting there and picks up CurrentData once this
                                // lock is released.
                                Monitor.Enter(BackgroundLocker);
                                CurrentData = bd;
                                Monitor.Pulse(BackgroundLocker);
                                Monitor.Exit(BackgroundLocker);
                                bool b;
                                try
                                {
                                    bd.WorkerExecuteAsync();     // 发生异常则通知提示界面也提示错误。
                                    b = true;
                                }
                                catch (ThreadAbortException)
                                {
                                    throw;
                                }
                                catch (Exception ex)
                                {
                                    // A dropped connection cancels everything queued. Each request
                                    // is removed, and its mutex is released if one was created.
                                    // Each is then completed with null asynchronously on the UI
                                    // thread. The count is shown only when more than one request
                                    // was lost, e.g. "(3)".
                                    if (Asql.Status == SqlState.已关闭)
                                    {
                                        Asql.InvokeError("数据连接意外关闭，你的部分操作已被取消。" + (ExecuteList.Count == 1 ? null : "(" + ExecuteList.Count + ")"));
                                        lock (ExecuteList)
                                        {
                                            while (ExecuteList.Count > 0)
                                            {
                                                bd = ExecuteList.Dequeue();
                                                if (bd.WorkerMutex != null) bd.WorkerMutex.ReleaseMutex();
                                                // Each pass captures its own request, because the
                                                // completion runs later on the UI thread.
                                                BaseData dropped = bd;
                                                doSomething = delegate { dropped.On请求完成(null); };
                                                Invoker.Async(doSomething);
                                            }
                                        }
                                        break;
                                    }
                                    // For an ordinary failure, the SQL text is prepended for
                                    // command-based requests, the request is completed with null
                                    // after the error is shown, and the loop moves on to the next
                                    // queued request.
                                    string errorMsg = Gbl.GetExceptionMsg(ex);
                                    if (bd is NonQueryData)
                                        errorMsg = ((NonQueryData)bd).Cmd.CommandText + "\r\n" + errorMsg;
                                    else if (bd is ReaderData)
                                        errorMsg = ((ReaderData)bd).Cmd.CommandText + "\r\n" + errorMsg;
                                    Invoker.Async(delegate
                                    {
                                        Asql.Error(errorMsg);
                                        bd.On请求完成(null);
                                    });
                                    // Releasing the mutex ends the watcher's wait for this request
                                    // before it is dequeued.
                                    bd.WorkerMutex.ReleaseMutex();
                                    lock (ExecuteList)
                                    {
                                        ExecuteList.Dequeue();
                                        if (ExecuteList.Count == 0)
                                            break;
                                    }
                                    continue;
                                }
                                if (b)
                                {
                                    // A result has already been posted through Invoker.Async.
                                    // Releasing the mutex ends the watcher's wait, and dequeuing
                                    // lets the next request reach the head.
                                    bd.WorkerMutex.ReleaseMutex();
                                    lock (ExecuteList)
                                    {
                                        ExecuteList.Dequeue();
                                        if (ExecuteList.Count == 0)
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                }
            }

            /// <summary>
            /// Waits for each CurrentData hand-off from the worker and then watches that request
            /// until it finishes. It shows the busy state at the start and slow-network prompts
            /// while it waits.
            /// </summary>
            private void Backgrounder()
            {
                try
                {
                    lock (BackgroundLocker)
                    {
                        Thread.CurrentThread.Name = "工作线程：AsyncSql-Background" + Asql.Name + "：" + DateTime.Now;

                        while (true)
                        {
                            Monitor.Pulse(BackgroundLocker);
                            Monitor.Wait(BackgroundLocker);
                            if (CurrentData == null)
                                throw Gbl.Exception("CurrentData为空");
                            BaseData bd = CurrentData;
                            CurrentData = null;
                            Backgrounder_WaitAndDisplayMsg(bd);
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                }
            }

            /// <summary>
            /// Waits on the request's mutex in rounds: 60000 ms for "n" requests and 15000 ms
            /// otherwise. Each round that times out while the connection is not closed logs a line,
            /// e.g. "(15s)" for 15000 / 1000. It returns when the mutex is acquired, when the wait
            /// throws, or once Status is 已关闭.
            /// </summary>
            private void Backgrounder_WaitAndDisplayMsg(BaseData bd)
            {
                if (bd == null)
                    throw Gbl.Exception("CurrentData为空");
                bd.On请求开始时Async();
                while (true)
                {
                    int n;
                    if (bd.Is请求等待n)
                        n = 60000;
                    else
                        n = 15000;
                    try
                    {
                        bool b = bd.WorkerMutex.WaitOne(n);
                        if (b)
                            return;
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    if (Asql.Status != SqlState.已关闭)
                    {
                        // Only "m" requests are flagged slow, which lets the next new request
                        // complete them early (see the BaseData constructor).
                        if (bd.Is可忽略m)
                            bd.Is缓慢 = true;
                        Invoker.Async(delegate
                        {
                            Asql.Prompt("网络缓慢，等待数据服务回应......");
                        });
                        Console.WriteLine("请求数据超时(" + n / 1000 + "s)，继续等待数据服务回应。");
                    }
                    else
                        return;
                }
            }

            /// <summary>
            /// Aborts both queue threads; each catches ThreadAbortException at its outer level and
            /// ends quietly.
            /// </summary>
            public void Dispose()
            {
                if (WorkerThread != null)
                {
                    WorkerThread.Abort();
                    WorkerThread = null;
                }
                if (BackgroundThread != null)
                {
                    BackgroundThread.Abort();
                    BackgroundThread = null;
                }
            }
        }
        #endregion


        #region 封装的异步方法
        /// <summary>
        /// 记录调试信息。
        /// </summary>
        /// <param name="msg">调试信息</param>
        [Conditional("DEBUG")]
        public void Debug(String msg)
        {
            if (MessageUI != null)
                MessageUI.Display("[Debug]" + msg);
            else
                Console.WriteLine("[Debug]" + msg);
        }
        /// <summary>
        /// Also compiled out without DEBUG; without a MessageUI nothing is shown.
        /// </summary>
        [Conditional("DEBUG")]
        public void DebugOK(String lastMsg)
        {
            if (MessageUI != null)
                MessageUI.DisplayOK(lastMsg);
        }

        /// <param name="lastMsg">末行信息</param>
        public void PromptOK(String lastMsg)
        {
            if (MessageUI != null)
                MessageUI.DisplayOK(lastMsg);
            else Gbl.PromptOK(lastMsg);
        }

        /// <summary>
        /// Posts Error through Invoker.Async so that worker threads, such as the one in Open(), can
        /// report errors.
        /// </summary>
        public void InvokeError(String msg)
        {
            Invoker.Async(delegate
            {
                Error(msg);
            });
        }

        /// <summary>
        /// 显示提示信息
        /// </summary>
        /// <param name="msg">提示信息</param>
        public void Prompt(String msg)
        {
            if (MessageUI != null)
                MessageUI.Display(msg);
            else Gbl.Prompt(msg);
        }
        public void Error(String msg)
        {
            if (MessageUI != null)
                MessageUI.DisplayError(msg);
            else Gbl.Error(msg);
        }

        /// <summary>
        /// Queues the command. The callback gets the affected row count, or -1 when the request
        /// fails or is cancelled.
        /// </summary>
        public void ExecuteNonQuery(String sql, Action<int> callback)
        {
            SqlCommand cmd = new SqlCommand(sql, Cnn);
            new ExecuteWorkerQueue.NonQueryData(ExecuteManager, cmd, callback).Run();
        }

        public void ExecuteNonQuery_Text(String sql, String val, String parameterName, Action<int> callback)
        {
            SqlCommand cmd = new SqlCommand(sql, Cnn);
            cmd.Parameters.Add(parameterName, SqlDbType.Text).Value = val;
            new ExecuteWorkerQueue.NonQueryData(ExecuteManager, cmd, callback).Run();
        }
        public void ExecuteNonQuery_ByteArray(String sql, byte[] data, String parameterName, Action<int> callback)
        {
            SqlCommand cmd = new SqlCommand(sql, Cnn);
            // A parameter whose Value is null counts as not supplied in ADO.NET, so a null array
            // is sent as DBNull.Value, which stores SQL NULL.
            cmd.Parameters.Add(parameterName, SqlDbType.Image).Value = data == null ? (object)DBNull.Value : data;
            new ExecuteWorkerQueue.NonQueryData(ExecuteManager, cmd, callback).Run();
        }
        public void ExecuteNonQuery_ByteArray(String sql, byte[] data, String parameterName, byte[] data2, String parameterName2, Action<int> callback)
        {
            SqlCommand cmd = new SqlCommand(sql, Cnn);
            cmd.Parameters.Add(parameterName, SqlDbType.Image).Value = data == null ? (object)DBNull.Value : data;
            cmd.Parameters.Add(parameterName2, SqlDbType.Image).Value = data2 == null ? (object)DBNull.Value : data2;
            new ExecuteWorkerQueue.NonQueryData(ExecuteManager, cmd, callback).Run();
        }

        /// <summary>
        /// A null reader means the request failed or was cancelled. In that case the fail callback
        /// runs, or a generic error is shown when there is none. Without a success callback, the
        /// reader is closed at once so it does not stay open on Cnn.
        /// </summary>
        public void ExecuteReader(String sql, Action<SqlDataReader> callbackIfSuccess, Action callbackIfFail = null)
        {
            var cmd = new SqlCommand(sql, Cnn);
            new ExecuteWorkerQueue.ReaderData(ExecuteManager, cmd, delegate (SqlDataReader dr) 
            {
                if (dr == null)
                {
                    if (callbackIfFail == null)
                        Error("加载数据时出现异常，请确保网络畅通后重新尝试。");
                    else
                        callbackIfFail();
                        return;
                    }
                    if (callbackIfSuccess == null)
                    {
                        dr.Close();
                        dr.Dispose();
                    }
                    else
                        callbackIfSuccess(dr);
            }).Run();
        }

        /// <summary>
        /// 执行首行首位置信息的查询，用于统计与计数。
        /// </summary>
        [DebuggerNonUserCode]
        public void ExecuteScaler(String sql, Action<Object> callback, Action callbackIfFail = null)
        {
            ExecuteReader(sql, delegate(SqlDataReader dr)
            {
                Object o = null;
                if (dr.Read())
                {
                    o = dr[0];
                }
                dr.Close();
                dr.Dispose();
                Gbl.Call(callback, o);
            }, callbackIfFail);
        }

        /// <summary>
        /// Any value that is not already a T becomes default(T). For example, a DBNull gives null
        /// or 0, and a boxed int column read with T as long gives 0, because the is test does not
        /// convert.
        /// </summary>
        [DebuggerNonUserCode]
        public void ExecuteScaler<T>(String sql, Action<T> callback, Action callbackIfFail = null)
        {
            ExecuteScaler(sql, delegate(Object o)
            {
                Gbl.Call(callback, o is T ? (T)o : default(T));
            }, callbackIfFail);
        }

        /// <summary>
        /// 执行查询，回调函数传入首行首列数据的显示文本。
        /// </summary>
        [DebuggerNonUserCode]
        public void ExecuteToString(String sql, Action<String> callback, Action callbackIfFail = null)
        {
            ExecuteReader(sql, delegate(SqlDataReader dr)
            {
                String str = null;
                if (dr.Read())
                {
                    str = dr.DispText(0);
                }
                dr.Close();
                Gbl.Call(callback, str);
            }, callbackIfFail);
        }

        /// <summary>
        /// 查询Xml格式文本，需要在sql语句的最后添加“ for xml raw ”子句；
        /// </summary>
        [DebuggerNonUserCode]
        public void ExecuteToXmlString_BigData(String sql, Action<String> callback, Action callbackIfFail = null)
        {
            ExecuteReader(sql, delegate(SqlDataReader dr)
            {
                Invoker.RunWorker(delegate
                {
                    try
                    {
                        StringBuilder xmlSb = new StringBuilder(4096);
                        while (dr.Read())
                        {
                            Object o = dr[0];
                            if (o == DBNull.Value)
                                break;
                            xmlSb.Append(o);
                        }
                        dr.Close();
                        String xml = xmlSb.ToString();
                        if (!xml.StartsWith("<"))
                            Gbl.InvokeError("运行的Sql语句缺少XmlRaw子句：" + sql);
                        Invoker.Async(callback, xml);
                    }
                    catch
                    {
                        if (dr != null)
                            dr.Close();
                        Invoker.Async(callbackIfFail);
                    }
                });
            }, callbackIfFail);
        }

        /// <summary>
        /// 查询Xml格式文本，需要在sql语句的最后添加“ for xml raw ”子句；
        /// </summary>
        [DebuggerNonUserCode]
        public void ExecuteToXmlString(String sql, Action<String> callback, Action callbackIfFail = null)
        {
            ExecuteReader(sql, delegate (SqlDataReader dr)
            {
                    String xml = null;
                    while (dr.Read())
                    {
                        Object o = dr[0];
                        if (o == DBNull.Value)
                            break;
                        xml += o.ToString();
                    }
                    dr.Close();
                    if (xml != null && !xml.StartsWith("<"))
                        Gbl.Error("运行的Sql语句缺少XmlRaw子句：" + sql);
                    Gbl.Call(callback, xml);
            }, callbackIfFail);
        }

        /// <summary>
        /// Parses the XML into a packet element of type TElm. When the query returns no rows, the
        /// callback gets default(TElm), which is null.
        /// </summary>
        public void ExecuteToPacket<TElm>(String sql, Action<TElm> callback, Action callbackIfFail = null)
            where TElm : PkElm, new() 
        {
            ExecuteToXmlString(sql, delegate(String xml)
            {
                Gbl.Call(callback, xml == null ? default(TElm) : ElmBase<PkDoc, PkElm>.FromXml(xml).Convert<TElm>());
            }, callbackIfFail);
        }

        /// <summary>
        /// SQL首行的一个记录转化为键－值字典。
        /// </summary>
        public void ExecuteToList(String sql, Action<NameObjectCollection<Object>> callback, Action callbackIfFail = null)
        {
            ExecuteReader(sql, delegate(SqlDataReader dr)
            {
                NameObjectCollection<Object> li = new NameObjectCollection<Object>();
                if (dr.Read())
                {
                    for (int i = 0; i < dr.FieldCount; i++)
                        li[dr.GetName(i)] = dr[i];
                }
                dr.Close();
                dr.Dispose();
                Gbl.Call(callback, li);
            }, callbackIfFail);
        }
        /// <summary>
        /// Same first-row mapping as ExecuteToList, but it runs through ExecuteReader_大数据 and so
        /// gets the longer command timeout.
        /// </summary>
        public void ExecuteToList_大数据(String sql, Action<NameObjectCollection<Object>> callback, Action callbackIfFail = null)
        {
            ExecuteReader_大数据(sql, delegate (SqlDataReader dr)
            {
                NameObjectCollection<Object> li = new NameObjectCollection<Object>();
                if (dr.Read())
                {
                    for (int i = 0; i < dr.FieldCount; i++)
                        li[dr.GetName(i)] = dr[i];
                }
                dr.Close();
                dr.Dispose();
                Gbl.Call(callback, li);
            }, callbackIfFail);
        }
        /// <summary>
        /// Same as ExecuteReader except for a 300-second CommandTimeout instead of the SqlCommand
        /// default of 30. The watcher still shows its slow-network prompt after each 15-second
        /// round.
        /// </summary>
        public void ExecuteReader_大数据(String sql, Action<SqlDataReader> callbackIfSuccess, Action callbackIfFail = null)
        {
            var cmd = new SqlCommand(sql, Cnn) { CommandTimeout = 300 };
            new ExecuteWorkerQueue.ReaderData(ExecuteManager, cmd, delegate (SqlDataReader dr)
            {
                if (dr == null)
                {
                    if (callbackIfFail == null)
                        Error("加载数据时出现异常，请确保网络畅通后重新尝试。");
                    else
                        callbackIfFail();
                    return;
                }
                if (callbackIfSuccess == null)
                {
                    dr.Close();
                    dr.Dispose();
                }
                else
                    callbackIfSuccess(dr);
            }).Run();
        }

        /// <summary>
        /// SQL首行的一个记录转化为键－显示文本字典。
        /// </summary>
        public void ExecuteToCollection(String sql, Action<NameObjectCollection<String>> callback, Action callbackIfFail = null)
        {
            ExecuteReader(sql, delegate(SqlDataReader dr)
            {
                NameObjectCollection<String> li = new NameObjectCollection<String>();
                if (dr.Read())
                {
                    for (int i = 0; i < dr.FieldCount; i++)
                        li[dr.GetName(i)] = (dr.DispText(i));
                }
                dr.Close();
                Gbl.Call(callback, li);
            }, callbackIfFail);
        }

        /// <summary>
        /// Copies each first-row column's display text onto pk with SetAttr, using the column name
        /// as the key. When there are no rows, nothing is set and callback still runs.
        /// </summary>
        public void ExecuteToPacketCurrent(PkElm pk, String sql, Action callback, Action callbackIfFail = null)
        {
            ExecuteToCollection(sql, delegate(NameObjectCollection<String> list)
            {
                foreach (String k in list.Keys)
                {
                    pk.SetAttr(k, list[k]);
                }
                Gbl.Call(callback);
            }, callbackIfFail);
        }
        #endregion
    }
}
