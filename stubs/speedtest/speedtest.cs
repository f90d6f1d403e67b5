// Stand-in for the speed test tool, whose servers are on the internet: it measures this machine's
// loopback for real and prints its figures in the tool's line layout.
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public static class SpeedTest
{
    // Each direction moves this many bytes, enough to time.
    const int Size = 64 << 20;

    public static void Main()
    {
        using TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        using TcpClient client = new TcpClient();
        Stopwatch watch = Stopwatch.StartNew();
        client.Connect((IPEndPoint)listener.LocalEndpoint);
        double latency = watch.Elapsed.TotalMilliseconds;
        using TcpClient server = listener.AcceptTcpClient();
        double download = Transfer(server.GetStream(), client.GetStream());
        double upload = Transfer(client.GetStream(), server.GetStream());
        // Readers take fields by line index, so the blank lines and title keep their places.
        Console.WriteLine();
        Console.WriteLine("   Loopback speed test");
        Console.WriteLine();
        Console.WriteLine($"     Server: {Dns.GetHostName()} (loopback)");
        Console.WriteLine("        ISP: loopback");
        Console.WriteLine($"    Latency: {latency:F2} ms");
        Console.WriteLine($"   Download: {download:F2} Mbps");
        Console.WriteLine($"     Upload: {upload:F2} Mbps");
        // Nothing is lost over loopback to count, so loss is not measured.
        Console.WriteLine("Packet Loss: Not available.");
    }

    // Times Size bytes sent from one end to the other, not their buffers' allocation, in Mbps.
    static double Transfer(NetworkStream from, NetworkStream to)
    {
        byte[] sent = new byte[Size], received = new byte[Size];
        Stopwatch watch = Stopwatch.StartNew();
        Task send = Task.Run(() => from.Write(sent));
        to.ReadExactly(received);
        send.Wait();
        return Size * 8.0 / watch.Elapsed.TotalSeconds / 1e6;
    }
}
