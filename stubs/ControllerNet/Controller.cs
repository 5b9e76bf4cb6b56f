// Stand-in for the robot simulation's client library: each call is one text line to the
// simulation server, its name and arguments, answered by one line: a number, or "ERR message".
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace ControllerNet
{
    public class Controller
    {
        StreamReader reader;
        StreamWriter writer;

        public void Connect(string host, int port)
        {
            NetworkStream stream = new TcpClient(host, port).GetStream();
            reader = new StreamReader(stream);
            writer = new StreamWriter(stream) { AutoFlush = true };
        }

        double Call(FormattableString args = null, [CallerMemberName] string name = "")
        {
            writer.WriteLine(args == null ? name : name + " " + args.ToString(CultureInfo.InvariantCulture));
            string reply = reader.ReadLine() ?? throw new Exception("Connection closed by the server");
            return reply.StartsWith("ERR ") ? throw new Exception(reply.Substring(4)) : double.Parse(reply, CultureInfo.InvariantCulture);
        }

        public int CreateRobot() => (int)Call();
        public void SetName(string name) => Call($"{name}");
        public void SetOwner(string owner) => Call($"{owner}");
        public int GetMoney() => (int)Call();
        public void PurchaseEngine(int a, int b) => Call($"{a} {b}");
        public void PurchaseSensor(int a, int b, int c) => Call($"{a} {b} {c}");
        public void PurchaseBattery(int a) => Call($"{a}");
        public void PurchaseTurret(int a, int b) => Call($"{a} {b}");
        public void PurchaseWeapon(int a, int b, int c, int d) => Call($"{a} {b} {c} {d}");
        public void PurchaseSolarPanel(int a) => Call($"{a}");
        public void EnterSimulation() => Call();
        public void SetThrottle(int throttle) => Call($"{throttle}");
        public double GetOrientation() => Call();
        public void SetDesiredOrientation(double radians) => Call($"{radians}");
        public double GetSensorOrientation() => Call();
        public void SetDesiredSensorOrientation(double radians) => Call($"{radians}");
        public void SetDesiredTurretOrientation(double radians) => Call($"{radians}");
        public double GetWeaponCharge() => Call();
        public void FireWeapon() => Call();
    }
}
