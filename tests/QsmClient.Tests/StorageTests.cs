/*
 * Checks that QsmStorage values written by save come back through load in a new instance using the
 * same file name, and that load returns QsmError.NOT_REGISTERED for a file name nothing saved.
 */
using QsmClientLibrary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StorageTests : ServerTest
{
    [Fact]
    public void SavedKeyLoadsBackInAFreshStorage()
    {
        QsmStorage saved = new QsmStorage();
        saved.init("key.dat", App);
        saved.EntityId = 0x01020304;
        saved.D1 = "D1-0123456789ABCDEF";
        saved.D2 = "D2-FEDCBA9876543210";
        saved.EntityLogin = 77;
        saved.save();

        QsmStorage loaded = new QsmStorage();
        loaded.init("key.dat", App);
        // The round trip counts as successful only if load returns 0.
        Assert.Equal(0, loaded.load());
        Assert.Equal(0x01020304u, loaded.EntityId);
        Assert.Equal("D1-0123456789ABCDEF", loaded.D1);
        Assert.Equal("D2-FEDCBA9876543210", loaded.D2);
        Assert.Equal(77u, loaded.EntityLogin);
    }

    [Fact]
    public void LoadWithoutAKeyFileReportsNotRegistered()
    {
        QsmStorage storage = new QsmStorage();
        storage.init("none.dat", App);
        // This relies on no earlier step having written a file named none.dat.
        Assert.Equal(QsmError.NOT_REGISTERED, storage.load());
    }
}
