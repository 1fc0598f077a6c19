/*
 * Checks the failure paths of QsmOperation2 against the test server. It covers a wrong password
 * refused at registration and at login, and a key left stale when a second client authenticates
 * the same terminal. It also covers multi-user mode, which keeps a separate key folder for each
 * login.
 */
using System.IO;
using System.Text;
using QsmClientLibrary;
using Xunit;

public class ErrorPathTests : ServerTest
{
    [Fact]
    public void WrongPasswordIsRefused()
    {
        QsmOperation2 op = Operation();
        Assert.Equal(QsmError.PASSWORD_MISMATCH, Call(cb => op.init("user1", "wrong", "pc", QsmOwnershipClassification.COMPANY, QsmDeviceType.DESKTOP, false, cb)).Status);
        // The terminal is registered properly before the wrong login password is tried.
        Registered();
        Assert.Equal(QsmError.PASSWORD_MISMATCH, Call(cb => Operation().auth("user1", "wrong", false, cb)).Status);
    }

    [Fact]
    public void AnotherClientsAuthenticationLeavesAStaleKeyAndSession()
    {
        QsmClient2 first = new QsmClient2(App, Url, Cid, QsmUserMode.SINGLE);
        QsmOperation2 op = new QsmOperation2(first);
        Assert.Equal(0, Call(cb => op.init("user1", "pass1", "pc", QsmOwnershipClassification.COMPANY, QsmDeviceType.DESKTOP, false, cb)).Status);
        // A second client under the same application name authenticates with the stored key while
        // the first client's operation is still held.
        Assert.Equal(0, Call(cb => Operation().auth(false, cb)).Status);

        // After that, the first client's request is refused with SHARE_MISMATCH, and its commit
        // leaves INVALID_SESSIONID in Status.
        Assert.Equal(QsmError.SHARE_MISMATCH, Call(cb => op.getOptions(cb, "QuasaLin-Apl", false)).Status);
        first.commit(false);
        Assert.Equal(QsmError.INVALID_SESSIONID, first.Status);
    }

    [Fact]
    public void MultiUserModeKeepsEachLoginsKeyInItsOwnFolder()
    {
        foreach (string[] login in new[] { new[] { "user1", "pass1" }, new[] { "user2", "pass2" } })
        {
            QsmOperation2 op = Operation(QsmUserMode.MULTI);
            Assert.Equal(0, Call(cb => op.init(login[0], login[1], "pc", QsmOwnershipClassification.COMPANY, QsmDeviceType.DESKTOP, false, cb)).Status);
            // The folder name is the login's UTF-8 bytes as uppercase hex with the dashes removed,
            // so user1 maps to 7573657231.
            string folder = System.BitConverter.ToString(Encoding.UTF8.GetBytes(login[0])).Replace("-", "");
            Assert.True(File.Exists(Path.Combine(AppDir, "qsmdata", folder, "qsm_C001.dat")));
        }
        // Both logins still authenticate after the two registrations, so the second key did not
        // replace the first.
        Assert.Equal(0, Call(cb => Operation(QsmUserMode.MULTI).auth("user1", "pass1", false, cb)).Status);
        Assert.Equal(0, Call(cb => Operation(QsmUserMode.MULTI).auth("user2", "pass2", false, cb)).Status);
    }
}
