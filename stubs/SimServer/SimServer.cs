// Plain stand-in for the robot simulation's server: each connection is one robot with a name, an owner,
// $1000 for equipment and a weapon that charges once it enters; no arena, movement, damage or sensing.
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;

CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
var listener = new TcpListener(IPAddress.Loopback, 9386);
listener.Start();
Console.WriteLine("Simulation server stand-in listening on port 9386");
int robots = 0;
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    new Thread(() => Serve(client)).Start();
}

void Serve(TcpClient client)
{
    var values = new Dictionary<string, string>();
    int id = 0, money = 1000;
    Stopwatch charge = null;
    double Charge() => charge == null ? 0 : Math.Min(100, charge.Elapsed.TotalSeconds * 50);
    string Get(string key) => values.GetValueOrDefault(key, "0");
    string Do(Action action) { action(); return "0"; }
    string Purchase(string name, string args)
    {
        int cost = args.Split(' ').Sum(int.Parse);
        if (cost > money) return $"ERR Not enough money for {name}: it costs ${cost}, the robot has ${money}";
        return Do(() => money -= cost);
    }
    string Fire()
    {
        charge.Restart();
        Console.WriteLine($"Robot {id} ({Get("SetName")} of {Get("SetOwner")}) fires: orientation {Get("SetDesiredOrientation")}, " +
            $"turret orientation {Get("SetDesiredTurretOrientation")}, throttle {Get("SetThrottle")}");
        return "0";
    }
    using NetworkStream stream = client.GetStream();
    var reader = new StreamReader(stream);
    var writer = new StreamWriter(stream) { AutoFlush = true };
    try
    {
        for (string line; (line = reader.ReadLine()) != null;)
        {
            string[] call = line.Split(' ', 2);
            string name = call[0], args = call.Length > 1 ? call[1] : "";
            writer.WriteLine(name switch
            {
                "CreateRobot" => (id = Interlocked.Increment(ref robots)).ToString(),
                "GetMoney" => money.ToString(),
                "PurchaseEngine" or "PurchaseSensor" or "PurchaseBattery" or "PurchaseTurret" or "PurchaseWeapon" or "PurchaseSolarPanel" => Purchase(name, args),
                "SetName" or "SetOwner" or "SetThrottle" or "SetDesiredOrientation" or "SetDesiredSensorOrientation" or "SetDesiredTurretOrientation" => Do(() => values[name] = args),
                "GetOrientation" => Get("SetDesiredOrientation"),
                "GetSensorOrientation" => Get("SetDesiredSensorOrientation"),
                "EnterSimulation" => Do(() => charge = Stopwatch.StartNew()),
                "GetWeaponCharge" => Charge().ToString(),
                "FireWeapon" => Charge() < 100 ? "ERR The weapon is not charged" : Fire(),
                _ => "ERR Unknown call " + name
            });
        }
    }
    catch (IOException)
    {
        // The robot disconnected: only its own connection ends.
    }
}
