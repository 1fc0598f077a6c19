/*
 * Shares one server process and one temporary data folder across all tests in the server
 * collection. It also gives each test class helpers that build operations and wait on their
 * callbacks. xUnit creates the fixture once before the collection's first test and disposes it
 * after the last one. Each test has its own application name, so the files it writes never collide
 * with another test's.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using QsmClientLibrary;
using Xunit;

/// <summary>
/// Points the per-user data folder at a temporary one, and starts the access-control stand-in
/// (stubs/qsm_server.py) on port 8780 for the tests, unless one already answers there.
/// </summary>
public class ServerFixture : IDisposable
{
    private readonly Process server_;
    /// <summary>
    /// A unique folder name keeps separate runs apart.
    /// </summary>
    private readonly string home_ = Path.Combine(Path.GetTempPath(), "QsmClientTests-" + Guid.NewGuid().ToString("N"));

    public ServerFixture()
    {
        // Set before any test runs, so that on Linux LocalApplicationData, and with it AppDir,
        // resolves under the temporary folder.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", home_);
        // If something already listens on 8780, it is used and server_ stays null, so Dispose
        // kills nothing.
        if (Answers()) return;
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "stubs", "qsm_server.py"))) dir = Path.GetDirectoryName(dir);
        server_ = Process.Start(new ProcessStartInfo("python3", "stubs/qsm_server.py") { WorkingDirectory = dir, UseShellExecute = false });
        // Waits for the port for at most 100 tries of 100 ms, about 10 seconds, and goes on either
        // way.
        for (int i = 0; i < 100 && !Answers(); i++) Thread.Sleep(100);
    }

    private static bool Answers()
    {
        // A connection that opens is closed at once, since only whether the port answers matters.
        try { using (new TcpClient("127.0.0.1", 8780)) return true; }
        catch (SocketException) { return false; }
    }

    public void Dispose()
    {
        if (server_ != null) server_.Kill();
        // The recursive delete removes every application folder the tests wrote under the
        // temporary home.
        if (Directory.Exists(home_)) Directory.Delete(home_, true);
    }
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture>
{
}

/// <summary>
/// Each test works under an application name of its own.
/// </summary>
[Collection("server")]
public abstract class ServerTest
{
    public const string Url = "http://localhost:8780/auth.php";
    public const string Cid = "C001";
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own application name and
    /// data folder.
    /// </summary>
    protected readonly string App = "QsmClientTests-" + Guid.NewGuid().ToString("N");

    protected string AppDir
    {
        get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), App); }
    }

    protected QsmOperation2 Operation(QsmUserMode mode = QsmUserMode.SINGLE)
    {
        return new QsmOperation2(new QsmClient2(App, Url, Cid, mode));
    }

    protected QsmOperation2 Registered(string login = "user1", string password = "pass1")
    {
        QsmOperation2 op = Operation();
        // Registers as a company desktop that is not shared, and fails the test at once unless the
        // status is 0.
        Assert.Equal(0, Call(cb => op.init(login, password, "pc", QsmOwnershipClassification.COMPANY, QsmDeviceType.DESKTOP, false, cb)).Status);
        return op;
    }

    /// <summary>
    /// Starts an operation and waits for its callback.
    /// </summary>
    protected static QsmCallbackMessage Call(Action<QsmDelegate> start)
    {
        QsmCallbackMessage result = null;
        ManualResetEvent done = new ManualResetEvent(false);
        // The callback may run on another thread. The event carries its message back, and WaitOne
        // fails the test if none arrives within 30 seconds.
        start(msg => { result = msg; done.Set(); });
        Assert.True(done.WaitOne(30000), "no callback");
        return result;
    }
}
