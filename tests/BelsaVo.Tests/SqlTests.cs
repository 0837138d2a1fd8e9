/*
 * Tests AsyncSql, Sql and SqlBuilder against a SQL server started in process. Each test uses its
 * own catalog, so tables never collide. AsyncSql reports through callbacks on Gbl.MainForm, so Ui
 * builds a hidden form with its own STA message loop. Run posts each test body to that form and
 * blocks the test thread until the body reports a value. Errors that AsyncSql shows its user are
 * collected in Box and asserted on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Windows.Forms;
using BelsaVo;
using Xunit;

namespace BelsaVo.Tests
{
    /// <summary>
    /// The library's SQL access (AsyncSql, Sql, SqlBuilder) through Mono's SqlClient against the SQL Server
    /// stand-in (stubs/SqlServer), started here in process on 127.0.0.1:1433; each test has its own catalog.
    /// </summary>
    public class SqlTests
    {
        /// <summary>
        /// Started once, when the class is first used, before any test connects.
        /// </summary>
        static readonly SqlServer.Server Server = SqlServer.Server.Start();

        /// <summary>The library's main thread and form, which AsyncSql posts its callbacks to.</summary>
        class Ui : Gbl
        {
            static Form form;
            static Thread thread;
            public static Form Form
            {
                get
                {
                    // The form and its thread are built once and reused by every later Run.
                    if (form == null)
                    {
                        // Makes the getter wait until the form's handle exists, because
                        // BeginInvoke needs a created handle.
                        var ready = new ManualResetEvent(false);
                        thread = new Thread(() =>
                        {
                            form = new Form { ShowInTaskbar = false };
                            // Reading Handle creates the window on this thread, so this thread's
                            // message loop serves the form's BeginInvoke calls.
                            var h = form.Handle;
                            ready.Set();
                            // Runs the message loop with no main form. IsBackground keeps this
                            // thread from holding the process open when tests end.
                            Application.Run();
                        }) { IsBackground = true };
                        // The apartment must be set before Start.
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.Start();
                        ready.WaitOne();
                    }
                    // Set on every access, so Gbl.MainThread and MainForm point at this thread and
                    // form whenever a test runs.
                    MainThread = thread;
                    MainForm = form;
                    return form;
                }
            }
        }

        /// <summary>Keeps what AsyncSql shows its user.</summary>
        class Box : IDisplayBox
        {
            /// <summary>
            /// Only DisplayError is recorded, so tests can assert that no error, or exactly one,
            /// was shown.
            /// </summary>
            public readonly List<string> Errors = new List<string>();
            public void Display(string msg) { }
            public void DisplayOK(string lastMsg) { }
            public void DisplayError(string msg) { Errors.Add(msg); }
        }

        /// <summary>Runs start on the UI thread and waits for it to report a value.</summary>
        static T Run<T>(Action<Action<T>> start)
        {
            var done = new ManualResetEvent(false);
            T result = default(T);
            // The body runs on the UI thread; the callback stores the value and releases the wait
            // below.
            Ui.Form.BeginInvoke(new Action(() => start(v => { result = v; done.Set(); })));
            // After 30 seconds without an answer the test fails with this message instead of
            // hanging.
            Assert.True(done.WaitOne(30000), "no answer from the stand-in");
            return result;
        }

        /// <summary>An AsyncSql on the catalog, opened, with the table 学员 made.</summary>
        static AsyncSql Open(string catalog, Box box)
        {
            // The user id is static and must be set before the AsyncSql is built.
            AsyncSql.ConnectionUserID = "belsavo";
            var asql = Run<AsyncSql>(done =>
            {
                var a = new AsyncSql(box, catalog);
                // The failure callback yields null, which the NotNull below catches.
                a.Open(() => done(a), () => done(null));
            });
            Assert.NotNull(asql);
            // ADO.NET reports -1 rows affected for statements such as CREATE TABLE. The image
            // column 照片 is filled later as a byte array.
            Assert.Equal(-1, Run<int>(done => asql.ExecuteNonQuery("CREATE TABLE 学员 (编号 int PRIMARY KEY, 姓名 varchar(20) NOT NULL, 出生日期 datetime, 照片 image)", done)));
            return asql;
        }

        [Fact]
        public void AsyncSql_inserts_with_parameters_and_reads_back_as_reader_scaler_list_and_packet()
        {
            var box = new Box();
            using (var asql = Open("SqlTests1", box))
            {
                Assert.Equal(1, Run<int>(done => asql.ExecuteNonQuery_Text("INSERT INTO 学员 (编号,姓名,出生日期) VALUES (1,@姓名,'2016-05-01')", "张小明", "@姓名", done)));
                Assert.Equal(1, Run<int>(done => asql.ExecuteNonQuery_Text("INSERT INTO 学员 (编号,姓名,出生日期) VALUES (2,@姓名,'2014-09-10')", "李红", "@姓名", done)));
                // Gives row 2 a three-byte photo, so the reader shows its length 3 while row 1's
                // photo stays NULL.
                Assert.Equal(1, Run<int>(done => asql.ExecuteNonQuery_ByteArray("UPDATE 学员 SET 照片=@照片 WHERE 编号=2", new byte[] { 1, 2, 3 }, "@照片", done)));

                // The reader stays open on the UI thread while the scalar runs on the same connection (MARS).
                var read = Run<string>(done => asql.ExecuteReader("SELECT 编号,姓名,照片 FROM 学员 ORDER BY 编号", dr =>
                {
                    string s = null;
                    // The scalar is issued while dr is still open and unread.
                    asql.ExecuteScaler<int>("SELECT COUNT(*) FROM 学员", n =>
                    {
                        while (dr.Read())
                            s += dr.GetInt32(0) + dr.GetString(1) + (dr.IsDBNull(2) ? "" : ((byte[])dr[2]).Length.ToString()) + ";";
                        dr.Close();
                        done(s + n);
                    });
                }));
                // Traced: row 1 gives "1张小明;" (NULL photo adds nothing), row 2 gives "2李红3;", then
                // the count 2 is appended.
                Assert.Equal("1张小明;2李红3;2", read);

                var list = Run<NameObjectCollection<object>>(done => asql.ExecuteToList("SELECT 姓名,出生日期 FROM 学员 WHERE 编号=2", done));
                Assert.Equal("李红", list["姓名"]);
                Assert.Equal(new DateTime(2014, 9, 10), list["出生日期"]);

                // FOR XML RAW('学员'),TYPE returns one element named 学员 with the columns as
                // attributes.
                var pk = Run<PkElm>(done => asql.ExecuteToPacket<PkElm>("SELECT 编号,姓名 FROM 学员 WHERE 编号=1 FOR XML RAW('学员'),TYPE", done));
                Assert.Equal("学员", pk.NodeName);
                Assert.Equal("张小明", pk.Attr("姓名"));
                Assert.Empty(box.Errors);
            }
        }

        [Fact]
        public void Sql_ExecuteToTable_fills_the_rows_and_the_primary_key()
        {
            using (var cnn = new SqlConnection("Data Source=.;Initial Catalog=SqlTests2;UID=belsavo;PWD=belsavo"))
            {
                cnn.Open();
                // The Sql methods are static and run directly on the caller's open connection,
                // with no UI thread involved.
                Sql.ExecuteNonQuery(cnn, "CREATE TABLE 棋院 (编号 int PRIMARY KEY, 名称 varchar(20))");
                Assert.Equal(1, Sql.ExecuteNonQuery_VarChar(cnn, "INSERT INTO 棋院 VALUES (201,@名称)", "广州棋院", "@名称"));
                Assert.Equal(1, Sql.ExecuteNonQuery_VarChar(cnn, "INSERT INTO 棋院 VALUES (202,@名称)", "深圳棋院", "@名称"));

                var tbl = Sql.ExecuteToTable(cnn, "SELECT * FROM 棋院 ORDER BY 编号 DESC");
                // ExecuteToTable sets PrimaryKey from the table's key column; Rows.Find below
                // depends on it.
                Assert.Equal("编号", Assert.Single(tbl.PrimaryKey).ColumnName);
                Assert.Equal(2, tbl.Rows.Count);
                // Rows are read DESC, but Find goes by key, so 201 is found regardless of row
                // order.
                Assert.Equal("广州棋院", tbl.Rows.Find(201)["名称"]);

                // A missing table is shown as the SqlException; the same connection then stores and reads again.
                string shown = null;
                Assert.Null(Run<DataTable>(done =>
                {
                    // The error appears as a modal message box that blocks ExecuteToTable. This
                    // UI-thread timer keeps ticking inside the box's loop, reads the text from
                    // Mono's MessageBoxForm, then closes the box so the call can return.
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (a, b) =>
                    {
                        // Iterates over a copy because closing a form changes
                        // Application.OpenForms.
                        foreach (Form box in new System.Collections.ArrayList(Application.OpenForms))
                            if (box.GetType().Name == "MessageBoxForm")
                            {
                                shown = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
                                box.Close();
                                timer.Stop();
                            }
                    };
                    timer.Start();
                    // After the box is closed, ExecuteToTable returns null, which Assert.Null
                    // checks.
                    done(Sql.ExecuteToTable(cnn, "SELECT * FROM 棋手"));
                }));
                Assert.StartsWith("Invalid object name '棋手'.", shown);
                Assert.Equal(1, Sql.ExecuteNonQuery_VarChar(cnn, "INSERT INTO 棋院 VALUES (203,@名称)", "北京棋院", "@名称"));
                Assert.Equal("北京棋院", Sql.ExecuteToTable(cnn, "SELECT * FROM 棋院 WHERE 编号=203").Rows[0]["名称"]);
            }
        }

        [Fact]
        public void SqlBuilder_select_with_where_and_date_field_runs_and_returns_the_rows()
        {
            // The builder is read from XML attributes: table, columns, order and the XML RAW
            // element name.
            var sb = SqlBuilder.FromXml("<SqlBuilder Table=\"学员\" Select=\"编号,姓名,出生日期\" Order=\"编号\" XmlRaw=\"学员\" />");
            sb.AddWhere("出生日期>='2015-01-01'");
            // A date condition is compared through CONVERT(...,120) cut to varchar(10), that is
            // yyyy-mm-dd. Row 1's 2016-05-01 08:30:00 therefore comes back as "2016-05-01".
            Assert.Contains("CONVERT(varchar(10),出生日期,120)", sb.Sql);

            var box = new Box();
            using (var asql = Open("SqlTests3", box))
            {
                Run<int>(done => asql.ExecuteNonQuery_Text("INSERT INTO 学员 (编号,姓名,出生日期) VALUES (1,@姓名,'2016-05-01 08:30:00')", "张小明", "@姓名", done));
                Run<int>(done => asql.ExecuteNonQuery_Text("INSERT INTO 学员 (编号,姓名,出生日期) VALUES (2,@姓名,'2014-09-10')", "李红", "@姓名", done));
                Run<int>(done => asql.ExecuteNonQuery_Text("INSERT INTO 学员 (编号,姓名,出生日期) VALUES (3,@姓名,'2017-12-24')", "王刚", "@姓名", done));

                var xml = Run<string>(done => asql.ExecuteToXmlString(sb.Sql, done));
                // The XML string is a run of sibling 学员 elements, so it is wrapped in one root
                // before parsing.
                var rows = PkElm.FromXml("<r>" + xml + "</r>").ChildrenByNodeName("学员");
                // 李红 (2014-09-10) falls before 2015-01-01 and is filtered out; the other two come
                // in 编号 order.
                Assert.Equal(new[] { "1张小明2016-05-01", "3王刚2017-12-24" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(rows, r => r.Attr("编号") + r.Attr("姓名") + r.Attr("出生日期"))));
                Assert.Empty(box.Errors);
            }
        }

        [Fact]
        public void Wrong_statement_comes_back_as_SqlException_shown_with_its_sql()
        {
            var box = new Box();
            using (var asql = Open("SqlTests4", box))
            {
                // A failed statement reports -1. DisplayError receives the SQL, CRLF, then the
                // server's message.
                Assert.Equal(-1, Run<int>(done => asql.ExecuteNonQuery("INSERT INTO 学生 (编号) VALUES (1)", done)));
                var error = Assert.Single(box.Errors);
                Assert.StartsWith("INSERT INTO 学生 (编号) VALUES (1)\r\nInvalid object name '学生'.", error);
                // The connection goes on serving the next request.
                Assert.Equal(0, Run<int>(done => asql.ExecuteScaler<int>("SELECT COUNT(*) FROM 学员", done)));
            }
        }
    }
}
