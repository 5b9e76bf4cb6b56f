using System;
using ControllerNet;

/// <summary>
/// Simple dumb robot implemented in C# (using .NET)
/// </summary>
namespace SimpleRobotNet
{
    /// <summary>
    /// Dumb Robot example.
    /// </summary>
    class SimpleRobot
    {
        /// <summary>
        /// Controls the dumb robot.
        /// 
        /// Starting in a corner, it rotates the vehicle, turret and sensors
        /// 90 degrees, and then fires when the weapon is ready. The robot
        /// will perform this pattern forever.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Any failure, including connect, purchase and in-loop calls, is reported here and
            // then the program ends.
            try
            {
                // Used when no "/s" option is given.
                string host = "localhost";

                // Command line must have pairs of parameters: options and values.
                if( args.Length % 2 != 0 )
                {
                    // An odd count would make args[i+1] read past the end of the array.
                    throw new Exception("Expected an even number of arguments");
                }

                // Read all command line options.
                for(int i=0; i<args.Length; i+=2)
                {
                    // "/s" is the only option; a repeated "/s" overrides the earlier host.
                    if( args[i] == "/s" )
                    {
                        host = args[i+1];
                    }
                    else
                    {
                        throw new Exception("Invalid argument " + args[i]);
                    }
                }


                // Create controller object that communicates with the simulation server.
                Controller controller = new Controller();

                // Tell the controller to connect to the simulation server.
                controller.Connect(host, 9386);


                // Tell controller to create a robot. CreateRobot responds with
                // the unique ID of the robot.
                int robotId = controller.CreateRobot();

                Console.WriteLine("Robot ID is {0}", robotId); 
                
                // Set information about the robot        
                controller.SetName("Dumb Robot C#");
                controller.SetOwner("Jamie");

                Console.WriteLine("Robot has ${0} to spend on equipment", controller.GetMoney());


                // Purchase equipment.
                controller.PurchaseEngine(2, 50);
                controller.PurchaseSensor(10, 60, 40);
                controller.PurchaseBattery(50);
                controller.PurchaseTurret(60, 50);
                controller.PurchaseWeapon(2, 4, 2, 3);
                controller.PurchaseSolarPanel(1);

                // The difference from the earlier amount is what the purchases above cost.
                Console.WriteLine("Robot has ${0} remaining after purchasing equipment",
                                    controller.GetMoney());


                // Tell controller to start sending commands.
                controller.EnterSimulation();


                // Set throttle to full
                controller.SetThrottle(100);


                Console.WriteLine("\nUse ctrl+C to stop\n");

                // The loop never exits; only Ctrl+C or an exception ends it. Each target is the
                // current reading plus 90 degrees, so the robot and sensor keep turning instead of
                // settling. The turret target is in radians: Ticks are 100 ns, so Ticks/5e6 counts
                // half-seconds and the sine repeats about every 3.14 s. Cubing keeps the sign but
                // lingers near the ends, giving a sweep between -30 and +30 degrees.
                while(true)
                {
                    // Rotate the entire robot by 90 degrees relative to the environment.
                    controller.SetDesiredOrientation(controller.GetOrientation() + Math.PI/2);

                    // Rotate sensor (which is mounted on the top of the turret) 90 degrees.
                    controller.SetDesiredSensorOrientation(controller.GetSensorOrientation() + Math.PI/2);

                    // Sweep the turret back and forth.
                    controller.SetDesiredTurretOrientation(30 * Math.Pow(Math.Sin(DateTime.Now.Ticks/5e6), 3) * Math.PI/180);

                    // When the weapon is ready, fire it.
                    if( controller.GetWeaponCharge() >= 100 )
                    {
                        // Fires only at a charge of 100 or more.
                        controller.FireWeapon();
                    }
                }
            }
            catch(Exception e)
            {
                Console.WriteLine("An exception occurred: {0}", e.Message);
            }
        }
    }
}
