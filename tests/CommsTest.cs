// `make test` runs these beside the board stand-in at COM7.
using System;
using System.Windows.Forms;
using NUnit.Framework;
using LF_sflash;

public class CommsTest
{
    /// <summary>
    /// NUnit reuses this one Comms across the tests, so TearDown's close is what frees the port for
    /// the next test.
    /// </summary>
    Comms comms = new Comms();
    Timer closer;
    int boxes;

    [SetUp]
    public void Start()
    {
        // Ticks only inside a message box's modal loop: closes the box and counts it.
        boxes = 0;
        closer = new Timer();
        // Assumes the message box is the only open form, so index 0 is the box to close.
        closer.Tick += delegate { boxes++; Application.OpenForms[0].Close(); };
        closer.Start();
    }

    [TearDown]
    public void Stop()
    {
        closer.Stop();
        comms.close();
    }

    [Test]
    public void ExchangesClearsAndReopens()
    {
        Assert.IsTrue(comms.open(7));
        Assert.AreEqual("a\nb", comms.txrx("a\nb"));
        comms.tx("c");
        // The pause lets the reply to "c" arrive before clearRx discards it, so rx then returns
        // only the reply to "d".
        System.Threading.Thread.Sleep(200);
        comms.clearRx();
        comms.tx("d");
        Assert.AreEqual("d", comms.rx());
        comms.close();
        // Succeeds only if close released the port.
        Assert.IsTrue(comms.open(7));
    }

    [Test]
    public void OpenWithoutBoardShowsBox()
    {
        Assert.IsFalse(comms.open(8));
        Assert.AreEqual(1, boxes);
    }

    [Test]
    public void RxTimeoutShowsBox()
    {
        comms.open(7);
        // The short timeout lets rx give up and return an empty string well inside the 1000 ms
        // bound checked below.
        comms.setTimeout(100);
        DateTime start = DateTime.Now;
        Assert.AreEqual("", comms.rx());
        Assert.Less((DateTime.Now - start).TotalMilliseconds, 1000);
        Assert.AreEqual(1, boxes);
    }
}
