// Stand-in for Small Basic's EV3 extension (SmallBasicEV3Extension.dll) and the LEGO Mindstorms EV3 brick
// that it drives: only the members that the program calls. Each command prints itself and its arguments on
// standard output. The sensor readings come from standard input, a line a port: its number, then its readings.
// Each reading is one step of time, in which every running motor turns as many degrees as its power.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SmallBasic.Library;

namespace SmallBasicEV3Extension
{
    public static class Motor
    {
        private static readonly decimal[] counts = new decimal[4];
        private static readonly decimal[] powers = new decimal[4];

        public static void StartPower(Primitive ports, Primitive power)
        {
            Console.WriteLine($"Motor.StartPower {ports} {power}");
            foreach (int motor in Motors(ports))
            {
                powers[motor] = power.Number;
            }
        }

        public static void StartSync(Primitive ports, Primitive speed1, Primitive speed2)
        {
            Console.WriteLine($"Motor.StartSync {ports} {speed1} {speed2}");
            int[] motors = Motors(ports);
            powers[motors[0]] = speed1.Number;
            powers[motors[1]] = speed2.Number;
        }

        /// <summary>
        /// The brake argument only appears in the printout, whereas on the real brick true holds
        /// the motors in place and false lets them coast.
        /// </summary>
        public static void Stop(Primitive ports, Primitive brake)
        {
            Console.WriteLine($"Motor.Stop {ports} {brake}");
            foreach (int motor in Motors(ports))
            {
                powers[motor] = 0;
            }
        }

        public static void ResetCount(Primitive ports)
        {
            Console.WriteLine($"Motor.ResetCount {ports}");
            foreach (int motor in Motors(ports))
            {
                counts[motor] = 0;
            }
        }

        public static Primitive GetCount(Primitive port)
        {
            return new Primitive(counts[Motors(port)[0]]);
        }

        /// <summary>
        /// Ends at once, adding the full signed distance to the count, whereas the real extension
        /// blocks until the motor reaches its target.
        /// </summary>
        public static void Move(Primitive ports, Primitive speed, Primitive degrees, Primitive brake)
        {
            Console.WriteLine($"Motor.Move {ports} {speed} {degrees} {brake}");
            foreach (int motor in Motors(ports))
            {
                counts[motor] += Math.Sign(speed.Number) * degrees.Number;
                powers[motor] = 0;
            }
        }

        /// <summary>
        /// Also ends at once. The faster motor gets the full degrees and the other a share in the
        /// ratio of the speeds: speeds 30 and -30 with 170 degrees add 170 and -170.
        /// </summary>
        public static void MoveSync(Primitive ports, Primitive speed1, Primitive speed2, Primitive degrees, Primitive brake)
        {
            Console.WriteLine($"Motor.MoveSync {ports} {speed1} {speed2} {degrees} {brake}");
            int[] motors = Motors(ports);
            decimal faster = Math.Max(Math.Abs(speed1.Number), Math.Abs(speed2.Number));
            counts[motors[0]] += degrees.Number * speed1.Number / faster;
            counts[motors[1]] += degrees.Number * speed2.Number / faster;
            powers[motors[0]] = 0;
            powers[motors[1]] = 0;
        }

        internal static void Turn()
        {
            for (int motor = 0; motor < counts.Length; motor++)
            {
                counts[motor] += powers[motor];
            }
        }

        private static int[] Motors(Primitive ports)
        {
            return ports.ToString().ToUpperInvariant().Select(letter => letter - 'A').ToArray();
        }
    }

    public static class Sensor
    {
        private static Dictionary<string, Queue<string>> readings;

        public static void SetMode(Primitive port, Primitive mode)
        {
            Console.WriteLine($"Sensor.SetMode {port} {mode}");
        }

        public static Primitive ReadPercent(Primitive port)
        {
            return NextReading(port);
        }

        /// <summary>
        /// The index is ignored and each call takes the port's next queued reading, whereas the
        /// real extension picks the value at that index from the sensor's result array.
        /// </summary>
        public static Primitive ReadRawValue(Primitive port, Primitive index)
        {
            return NextReading(port);
        }

        private static Primitive NextReading(Primitive port)
        {
            if (readings == null)
            {
                readings = new Dictionary<string, Queue<string>>();
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string word in words.Skip(1))
                    {
                        readings.TryAdd(words[0], new Queue<string>());
                        readings[words[0]].Enqueue(word);
                    }
                }
            }
            Queue<string> queue;
            if (!readings.TryGetValue(port.ToString(), out queue) || queue.Count == 0)
            {
                // The brick is switched off: the program ends here.
                Console.WriteLine($"Sensor {port}: no more readings");
                Environment.Exit(1);
            }
            Motor.Turn();
            return queue.Dequeue();
        }
    }

    public static class LCD
    {
        public static void Clear()
        {
            Console.WriteLine("LCD.Clear");
        }

        public static void Text(Primitive color, Primitive x, Primitive y, Primitive font, Primitive text)
        {
            Console.WriteLine($"LCD.Text {color} {x} {y} {font} {text}");
        }
    }
}
