/*
 * Drives a two-motor robot (motors B and C) along a line using two light sensors on ports 2 and 3.
 * It then visits six stops, reads the sensor on port 4 at each one and runs motor D. _Main first
 * calibrates both light sensors while driving straight and derives the base power gray from their
 * extremes. It then chains the helpers: gotoline counts crossings, driveontoline, left, right and
 * around reposition the robot, line performs one proportional steering step, and tocolor creeps
 * forward until port 4 reports 4 or 5. All helpers share state through static fields: sen1 and
 * sen2 need the min/max fields filled by calibration first, and gotoline reads crossings, which
 * _Main sets just before each call.
 */
using Microsoft.SmallBasic.Library;
internal sealed class _SmallBasicProgram
{
    internal static void _Main()
    {
        Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.BeginProgram();
        // k is the steering gain: the sensor difference u is multiplied by it and added to or
        // subtracted from gray for each motor.
        k = ((Primitive)(0.300000));
        // The minimums start at 100 and the maximums at 0, so the first calibration reading
        // replaces both.
        min1 = ((Primitive)(100.000000));
        max1 = ((Primitive)(0.000000));
        min2 = ((Primitive)(100.000000));
        max2 = ((Primitive)(0.000000));
        i = ((Primitive)(0.000000));
        // route picks the branch taken after calibration and again after the first return; it is
        // set to 2 here and never changed afterwards.
        route = ((Primitive)(2.000000));
        crossings = ((Primitive)(0.000000));
        stop = ((Primitive)(0.000000));
        gray = ((Primitive)(0.000000));
        col = ((Primitive)(0.000000));
        found = ((Primitive)(0.000000));
        // Port 4 is later read with ReadRawValue and ports 2 and 3 with ReadPercent, so the modes
        // chosen here must match those reads.
        SmallBasicEV3Extension.Sensor.SetMode(((Primitive)(4.000000)), ((Primitive)(2.000000)));
        SmallBasicEV3Extension.Sensor.SetMode(((Primitive)(2.000000)), ((Primitive)(0.000000)));
        SmallBasicEV3Extension.Sensor.SetMode(((Primitive)(3.000000)), ((Primitive)(0.000000)));
        // Calibration: both motors run at power 40 until the average of the B and C counts reaches
        // 300 degrees, recording each sensor's lowest and highest percentage. No ResetCount
        // precedes this loop.
        while (true)
        {
            if (!Primitive.ConvertToBoolean((SmallBasicEV3Extension.Motor.GetCount(((Primitive)("B"))) + SmallBasicEV3Extension.Motor.GetCount(((Primitive)("c")))) / ((Primitive)(2.000000)) < ((Primitive)(300.000000))))
            {
                break;
            }
            // During calibration s1 and s2 hold raw percentages; afterwards sen1 and sen2
            // overwrite them with values normalised to the calibrated range.
            s1 = SmallBasicEV3Extension.Sensor.ReadPercent(((Primitive)(2.000000)));
            s2 = SmallBasicEV3Extension.Sensor.ReadPercent(((Primitive)(3.000000)));
            if (Primitive.ConvertToBoolean(s1 < min1))
            {
                min1 = s1;
            }
            if (Primitive.ConvertToBoolean(s1 > max1))
            {
                max1 = s1;
            }
            if (Primitive.ConvertToBoolean(s2 < min2))
            {
                min2 = s2;
            }
            if (Primitive.ConvertToBoolean(s2 > max2))
            {
                max2 = s2;
            }
            SmallBasicEV3Extension.Motor.StartSync(((Primitive)("BC")), ((Primitive)(40.000000)), ((Primitive)(40.000000)));
        }
        SmallBasicEV3Extension.Motor.Stop(((Primitive)("BC")), ((Primitive)("true")));
        // Worked example: min1 8 and max1 60 give a midpoint of 34; min2 10 and max2 70 give 40;
        // gray is (34 + 40) / 2 = 37. The same value later serves as the base motor power in every
        // line-following step.
        gray = ((max1 + min1) / ((Primitive)(2.000000)) + (max2 + min2) / ((Primitive)(2.000000))) / ((Primitive)(2.000000));
        SmallBasicEV3Extension.LCD.Clear();
        // Prints gray at x 40, y 40 in font 2, with the screen cleared first so no old text
        // remains.
        SmallBasicEV3Extension.LCD.Text(((Primitive)(2.000000)), ((Primitive)(40.000000)), ((Primitive)(40.000000)), ((Primitive)(2.000000)), gray);
        Microsoft.SmallBasic.Library.Program.Delay(((Primitive)(50.000000)));
        // Route 1 passes two crossings, drives onto the line and turns left. It then follows the
        // line until port 2 reads strictly between 25 and 32 percent.
        if (Primitive.ConvertToBoolean(route == ((Primitive)(1.000000))))
        {
            crossings = ((Primitive)(2.000000));
            gotoline();
            driveontoline();
            left();
            while (true)
            {
                // Here stop is only an exit flag set by the sensor test below; it becomes a stop
                // counter later in _Main.
                if (!Primitive.ConvertToBoolean(stop < ((Primitive)(1.000000))))
                {
                    break;
                }
                sen1();
                sen2();
                // This is the same proportional step as line(), written inline. For example, s1 70
                // and s2 30 give u 40, times k 0.3 is 12, so C gets gray − 12 and B gets gray +
                // 12.
                u = s1 - s2;
                SmallBasicEV3Extension.Motor.StartPower(((Primitive)("C")), gray - u * k);
                SmallBasicEV3Extension.Motor.StartPower(((Primitive)("B")), gray + u * k);
                // The raw percentage is read twice, so the two comparisons may see different
                // samples.
                if (Primitive.ConvertToBoolean(Primitive.op_And(SmallBasicEV3Extension.Sensor.ReadPercent(((Primitive)(2.000000))) > ((Primitive)(25.000000)), SmallBasicEV3Extension.Sensor.ReadPercent(((Primitive)(2.000000))) < ((Primitive)(32.000000)))))
                {
                    stop = ((Primitive)(1.000000));
                }
            }
            SmallBasicEV3Extension.Motor.Stop(((Primitive)("BC")), ((Primitive)("true")));
        }
        else if (Primitive.ConvertToBoolean(route == ((Primitive)(2.000000))))
        {
            // Route 2 mirrors route 1: six crossings, a right turn, and the stop window is tested
            // on port 3 instead of port 2.
            crossings = ((Primitive)(6.000000));
            gotoline();
            driveontoline();
            right();
            while (true)
            {
                if (!Primitive.ConvertToBoolean(stop < ((Primitive)(1.000000))))
                {
                    break;
                }
                sen1();
                sen2();
                u = s1 - s2;
                SmallBasicEV3Extension.Motor.StartPower(((Primitive)("C")), gray - u * k);
                SmallBasicEV3Extension.Motor.StartPower(((Primitive)("B")), gray + u * k);
                if (Primitive.ConvertToBoolean(Primitive.op_And(SmallBasicEV3Extension.Sensor.ReadPercent(((Primitive)(3.000000))) > ((Primitive)(25.000000)), SmallBasicEV3Extension.Sensor.ReadPercent(((Primitive)(3.000000))) < ((Primitive)(32.000000)))))
                {
                    stop = ((Primitive)(1.000000));
                }
            }
            SmallBasicEV3Extension.Motor.Stop(((Primitive)("BC")), ((Primitive)("true")));
        }
        // Backs off 40 degrees at power 20, runs motor D forward through open, backs off 80 more
        // degrees, then spins with around to face back along the line.
        SmallBasicEV3Extension.Motor.Move(((Primitive)("BC")), -((Primitive)(20.000000)), ((Primitive)(40.000000)), ((Primitive)("true")));
        open();
        SmallBasicEV3Extension.Motor.Move(((Primitive)("BC")), -((Primitive)(20.000000)), ((Primitive)(80.000000)), ((Primitive)("true")));
        around();
        // Follows the line until the raw port 3 percentage falls to 14 or below; this test uses
        // the raw reading, not the normalised s2.
        while (true)
        {
            if (!Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(((Primitive)(3.000000))) > ((Primitive)(14.000000))))
            {
                break;
            }
            line();
        }
        SmallBasicEV3Extension.Motor.Stop(((Primitive)("BC")), ((Primitive)("true")));
        // For each route, the robot moves forward 85 degrees and turns. A short 23-degree
        // counter-rotation at power 20 follows, then gotoline counts one crossing (route 1) or
        // five crossings (route 2).
        if (Primitive.ConvertToBoolean(route == ((Primitive)(1.000000))))
        {
            SmallBasicEV3Extension.Motor.Move(((Primitive)("BC")), ((Primitive)(40.000000)), ((Primitive)(85.000000)), ((Primitive)("true")));
            right();
            SmallBasicEV3Extension.Motor.MoveSync(((Primitive)("BC")), -((Primitive)(20.000000)), ((Primitive)(20.000000)), ((Primitive)(23.000000)), ((Primitive)("true")));
            crossings = ((Primitive)(1.000000));
            gotoline();
        }
        else if (Primitive.ConvertToBoolean(route == ((Primitive)(2.000000))))
        {
            SmallBasicEV3Extension.Motor.Move(((Primitive)("BC")), ((Primitive)(40.000000)), ((Primitive)(85.000000)), ((Primitive)("true")));
            left();
            SmallBasicEV3Extension.Motor.MoveSync(((Primitive)("BC")), ((Primitive)(20.000000)), -((Primitive)(20.000000)), ((Primitive)(23.000000)), ((Primitive)("true")));
            crossings = ((Primitive)(5.000000));
            gotoline();
        }
        driveontoline();
        left();
        // From here stop counts the six stops, starting at 1; the loop runs while it is 6 or less.
        stop = ((Primitive)(1.000000));
        while (true)
        {
            if (!Primitive.ConvertToBoolean(stop <= ((Primitive)(6.000000))))
            {
                break;
            }
            // The approach distance comes from freshly reset counts: 200 degrees of average
            // rotation for stops 2, 5 and 6, and 130 degrees for the others.
            if (Primitive.ConvertToBoolean(Primitive.op_Or(Primitive.op_Or(stop == ((Primitive)(2.000000)), stop == ((Primitive)(5.000000))), stop == ((Primitive)(6.000000)))))
            {
                SmallBasicEV3Extension.Motor.ResetCount(((Primitive)("BC")));
                while (true)
                {
                    if (!Primitive.ConvertToBoolean((SmallBasicEV3Extension.Motor.GetCount(((Primitive)("B"))) + SmallBasicEV3Extension.Motor.GetCount(((Primitive)("c")))) / ((Primitive)(2.000000)) < ((Primitive)(200.000000))))
                    {
                        break;
                    }
                    line();
                }
                SmallBasicEV3Extension.Motor.Stop(((Primitive)("BC")), ((Primitive)("true")));
            }
            else
            {
                SmallBasicEV3Extension.Motor.ResetCount(((Primitive)("BC")));
                while (true)
                {
                    if (!Primitive.ConvertToBoolean((SmallBasicEV3Extension.Motor.GetCount(((Primitive)("B"))) + SmallBasicEV3Extension.Motor.GetCount(((Primitive)("c")))) / ((Primitive)(2.000000)) < ((Primitive)(130.000000))))
                    {
                        break;
                    }
                    line();
                }
                SmallBasicEV3Extension.Motor.Stop(((Primitive)("BC")), ((Primitive)("true")));
            }
            // tocolor exits only after setting col to 4 or 5, so after this call col holds one of
            // those two values.
            col = ((Primitive)(0.000000));
            tocolor();
            // When port 4 reported 5, close runs motor D backward 100 degrees before the robot
            // backs away.
            if (Primitive.ConvertToBoolean(col == ((Primitive)(5.000000))))
            {
                close();
            }
            // Backs off 75 degrees, spins around, follows the line until port 3 reads 14 or below,
            // then moves forward 85 degrees.
            SmallBasicEV3Extension.Motor.Move(((Primitive)("BC")), -((Primitive)(20.000000)), ((Primitive)(75.000000)), ((Primitive)("true")));
            around();
            while (true)
            {
                if (!Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(((Primitive)(3.000000))) > ((Primitive)(14.000000))))
                {
                    break;
                }
                line();
            }
            SmallBasicEV3Extension.Motor.Stop(((Primitive)("BC")), ((Primitive)("true")));
            SmallBasicEV3Extension.Motor.Move(((Primitive)("BC")), ((Primitive)(30.000000)), ((Primitive)(85.000000)), ((Primitive)("true")));
            // Turns right at stops 1, 2, 4 and 6, and left at stops 3 and 5.
            if (Primitive.ConvertToBoolean(Primitive.op_Or(Primitive.op_Or(Primitive.op_Or(stop == ((Primitive)(1.000000)), stop == ((Primitive)(2.000000))), stop == ((Primitive)(4.000000))), stop == ((Primitive)(6.000000)))))
            {
                right();
            }
            else if (Primitive.ConvertToBoolean(Primitive.op_Or(stop == ((Primitive)(3.000000)), stop == ((Primitive)(5.000000)))))
            {
                left();
            }
            // For value 5, the crossing count depends on the stop; for example, stop 3 sets 6
            // crossings before driving on, turning right and following the line for 550 degrees.
            if (Primitive.ConvertToBoolean(col == ((Primitive)(5.000000))))
            {
                if (Primitive.ConvertToBoolean(stop == ((Primitive)(1.000000))))
                {
                    crossings = ((Primitive)(9.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(2.000000))))
                {
                    crossings = ((Primitive)(7.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(3.000000))))
                {
                    crossings = ((Primitive)(6.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(4.000000))))
                {
                    crossings = ((Primitive)(5.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(5.000000))))
                {
                    crossings = ((Primitive)(3.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(6.000000))))
                {
                    crossings = ((Primitive)(2.000000));
                }
                gotoline();
                driveontoline();
                right();
                SmallBasicEV3Extension.Motor.ResetCount(((Primitive)("BC")));
                while (true)
                {
                    if (!Primitive.ConvertToBoolean((SmallBasicEV3Extension.Motor.GetCount(((Primitive)("B"))) + SmallBasicEV3Extension.Motor.GetCount(((Primitive)("c")))) / ((Primitive)(2.000000)) < ((Primitive)(550.000000))))
                    {
                        break;
                    }
                    line();
                }
                SmallBasicEV3Extension.Motor.Stop(((Primitive)("BC")), ((Primitive)("true")));
                // Moves forward 200 degrees, runs motor D forward with open, backs off 140 degrees
                // and spins around.
                SmallBasicEV3Extension.Motor.Move(((Primitive)("BC")), ((Primitive)(20.000000)), ((Primitive)(200.000000)), ((Primitive)("true")));
                open();
                SmallBasicEV3Extension.Motor.Move(((Primitive)("BC")), -((Primitive)(20.000000)), ((Primitive)(140.000000)), ((Primitive)("true")));
                around();
                // This exit test reads port 2, unlike the port 3 tests used after the other around
                // calls.
                while (true)
                {
                    if (!Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(((Primitive)(2.000000))) > ((Primitive)(14.000000))))
                    {
                        break;
                    }
                    line();
                }
                SmallBasicEV3Extension.Motor.Stop(((Primitive)("BC")), ((Primitive)("true")));
                SmallBasicEV3Extension.Motor.Move(((Primitive)("BC")), ((Primitive)(40.000000)), ((Primitive)(85.000000)), ((Primitive)("true")));
                left();
                // The return count also depends on the stop. Stop 6 sets 0, so gotoline runs no
                // iteration and the robot does not move before the final turn below.
                if (Primitive.ConvertToBoolean(stop == ((Primitive)(1.000000))))
                {
                    crossings = ((Primitive)(7.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(2.000000))))
                {
                    crossings = ((Primitive)(6.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(3.000000))))
                {
                    crossings = ((Primitive)(5.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(4.000000))))
                {
                    crossings = ((Primitive)(3.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(5.000000))))
                {
                    crossings = ((Primitive)(2.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(6.000000))))
                {
                    crossings = ((Primitive)(0.000000));
                }
                gotoline();
                // Final alignment: at stops 1, 3 and 5, a left turn plus a 15-degree rotation with
                // B forward and C back; at stops 2 and 4, a right turn plus the opposite rotation;
                // at stop 6, no turn at all.
                if (Primitive.ConvertToBoolean(Primitive.op_Or(Primitive.op_Or(stop == ((Primitive)(1.000000)), stop == ((Primitive)(3.000000))), stop == ((Primitive)(5.000000)))))
                {
                    left();
                    SmallBasicEV3Extension.Motor.MoveSync(((Primitive)("BC")), ((Primitive)(20.000000)), -((Primitive)(20.000000)), ((Primitive)(15.000000)), ((Primitive)("true")));
                }
                else if (Primitive.ConvertToBoolean(Primitive.op_Or(stop == ((Primitive)(2.000000)), stop == ((Primitive)(4.000000)))))
                {
                    right();
                    SmallBasicEV3Extension.Motor.MoveSync(((Primitive)("BC")), -((Primitive)(20.000000)), ((Primitive)(20.000000)), ((Primitive)(15.000000)), ((Primitive)("true")));
                }
            }
            else if (Primitive.ConvertToBoolean(col == ((Primitive)(4.000000))))
            {
                // For value 4, the crossing table is shorter. For example, stop 1 sets 2
                // crossings, then the robot drives onto the line.
                if (Primitive.ConvertToBoolean(stop == ((Primitive)(1.000000))))
                {
                    crossings = ((Primitive)(2.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(2.000000))))
                {
                    crossings = ((Primitive)(1.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(3.000000))))
                {
                    crossings = ((Primitive)(1.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(4.000000))))
                {
                    crossings = ((Primitive)(2.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(5.000000))))
                {
                    crossings = ((Primitive)(1.000000));
                }
                else if (Primitive.ConvertToBoolean(stop == ((Primitive)(6.000000))))
                {
                    crossings = ((Primitive)(0.000000));
                }
                gotoline();
                driveontoline();
                // Turns right at stops 1, 3 and 5, left at stops 2 and 4, and not at all at stop
                // 6.
                if (Primitive.ConvertToBoolean(Primitive.op_Or(Primitive.op_Or(stop == ((Primitive)(1.000000)), stop == ((Primitive)(3.000000))), stop == ((Primitive)(5.000000)))))
                {
                    right();
                }
                else if (Primitive.ConvertToBoolean(Primitive.op_Or(stop == ((Primitive)(2.000000)), stop == ((Primitive)(4.000000)))))
                {
                    left();
                }
            }
            // Advancing stop here ends the loop once it passes 6.
            stop = stop + ((Primitive)(1.000000));
        }
        Microsoft.SmallBasic.Library.TextWindow.PauseIfVisible();
        Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.EndProgram();
    }
    internal static void left()
    {
        // Spins with B backward and C forward at power 30 for 170 degrees; the last argument is
        // the brake flag, so the motors coast at the end.
        SmallBasicEV3Extension.Motor.MoveSync(((Primitive)("BC")), -((Primitive)(30.000000)), ((Primitive)(30.000000)), ((Primitive)(170.000000)), ((Primitive)("false")));
        // Keeps spinning until port 3 reads 13 percent or less, brakes, then turns back 40 degrees
        // at power 20.
        while (true)
        {
            if (!Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(((Primitive)(3.000000))) > ((Primitive)(13.000000))))
            {
                break;
            }
            SmallBasicEV3Extension.Motor.StartSync(((Primitive)("BC")), -((Primitive)(30.000000)), ((Primitive)(30.000000)));
        }
        SmallBasicEV3Extension.Motor.Stop(((Primitive)("bc")), ((Primitive)("true")));
        SmallBasicEV3Extension.Motor.MoveSync(((Primitive)("BC")), ((Primitive)(20.000000)), -((Primitive)(20.000000)), ((Primitive)(40.000000)), ((Primitive)("true")));
    }
    internal static void right()
    {
        // Mirror of left: B forward and C backward for 170 degrees, then spins until port 2 reads
        // 13 or below, brakes and turns back 40 degrees.
        SmallBasicEV3Extension.Motor.MoveSync(((Primitive)("BC")), ((Primitive)(30.000000)), -((Primitive)(30.000000)), ((Primitive)(170.000000)), ((Primitive)("false")));
        while (true)
        {
            if (!Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(((Primitive)(2.000000))) > ((Primitive)(13.000000))))
            {
                break;
            }
            SmallBasicEV3Extension.Motor.StartSync(((Primitive)("BC")), ((Primitive)(30.000000)), -((Primitive)(30.000000)));
        }
        SmallBasicEV3Extension.Motor.Stop(((Primitive)("bc")), ((Primitive)("true")));
        SmallBasicEV3Extension.Motor.MoveSync(((Primitive)("BC")), -((Primitive)(20.000000)), ((Primitive)(20.000000)), ((Primitive)(40.000000)), ((Primitive)("true")));
    }
    internal static void around()
    {
        // Spins at power 40 for 140 degrees, then at power 30 until port 2 reads 13 or below.
        // After braking it turns back 50 degrees at power 20.
        SmallBasicEV3Extension.Motor.MoveSync(((Primitive)("BC")), ((Primitive)(40.000000)), -((Primitive)(40.000000)), ((Primitive)(140.000000)), ((Primitive)("false")));
        while (true)
        {
            if (!Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(((Primitive)(2.000000))) > ((Primitive)(13.000000))))
            {
                break;
            }
            SmallBasicEV3Extension.Motor.StartSync(((Primitive)("BC")), ((Primitive)(30.000000)), -((Primitive)(30.000000)));
        }
        SmallBasicEV3Extension.Motor.Stop(((Primitive)("BC")), ((Primitive)("true")));
        SmallBasicEV3Extension.Motor.MoveSync(((Primitive)("BC")), -((Primitive)(20.000000)), ((Primitive)(20.000000)), ((Primitive)(50.000000)), ((Primitive)("true")));
    }
    internal static void open()
    {
        // Runs motor D forward 100 degrees at power 50 and brakes; close runs the same move
        // backward.
        SmallBasicEV3Extension.Motor.Move(((Primitive)("D")), ((Primitive)(50.000000)), ((Primitive)(100.000000)), ((Primitive)("true")));
    }
    internal static void close()
    {
        SmallBasicEV3Extension.Motor.Move(((Primitive)("D")), -((Primitive)(50.000000)), ((Primitive)(100.000000)), ((Primitive)("true")));
    }
    /// <summary>
    /// Creeps forward at power 15 until ReadRawValue on port 4 (index 0) returns 4 or 5, storing
    /// that value in col. If neither value appears, the loop does not end.
    /// </summary>
    internal static void tocolor()
    {
        while (true)
        {
            if (!Primitive.ConvertToBoolean(found != ((Primitive)(1.000000))))
            {
                break;
            }
            SmallBasicEV3Extension.Motor.StartPower(((Primitive)("BC")), ((Primitive)(15.000000)));
            if (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadRawValue(((Primitive)(4.000000)), ((Primitive)(0.000000))) == ((Primitive)(4.000000))))
            {
                found = ((Primitive)(1.000000));
                col = ((Primitive)(4.000000));
            }
            else if (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadRawValue(((Primitive)(4.000000)), ((Primitive)(0.000000))) == ((Primitive)(5.000000))))
            {
                found = ((Primitive)(1.000000));
                col = ((Primitive)(5.000000));
            }
        }
        SmallBasicEV3Extension.Motor.Stop(((Primitive)("BC")), ((Primitive)("true")));
        // found is cleared after stopping so that the next call loops again instead of returning
        // at once.
        found = ((Primitive)(0.000000));
    }
    internal static void sen1()
    {
        // Maps the raw port 2 percentage onto the calibrated range: raw 34 with min1 8 and max1 60
        // gives 100 × 26 / 52 = 50. Readings outside the calibrated range give values below 0 or
        // above 100.
        s1 = ((Primitive)(100.000000)) * (SmallBasicEV3Extension.Sensor.ReadPercent(((Primitive)(2.000000))) - min1) / (max1 - min1);
    }
    internal static void sen2()
    {
        // Same mapping for port 3 with min2 and max2; both sen calls must run after calibration
        // has filled these fields.
        s2 = ((Primitive)(100.000000)) * (SmallBasicEV3Extension.Sensor.ReadPercent(((Primitive)(3.000000))) - min2) / (max2 - min2);
    }
    /// <summary>
    /// One steering step: the motors keep the powers set here until the next step or a Stop call,
    /// so callers must stop the motors after their loop.
    /// </summary>
    internal static void line()
    {
        sen1();
        sen2();
        u = s1 - s2;
        SmallBasicEV3Extension.Motor.StartPower(((Primitive)("C")), gray - u * k);
        SmallBasicEV3Extension.Motor.StartPower(((Primitive)("B")), gray + u * k);
    }
    internal static void driveontoline()
    {
        // Counts are reset first, so the loop below follows the line for exactly 85 degrees of
        // average rotation of B and C.
        SmallBasicEV3Extension.Motor.ResetCount(((Primitive)("BC")));
        while (true)
        {
            if (!Primitive.ConvertToBoolean((SmallBasicEV3Extension.Motor.GetCount(((Primitive)("B"))) + SmallBasicEV3Extension.Motor.GetCount(((Primitive)("c")))) / ((Primitive)(2.000000)) < ((Primitive)(85.000000))))
            {
                break;
            }
            line();
        }
        // Brakes so that the turn that usually follows starts from a standstill.
        SmallBasicEV3Extension.Motor.Stop(((Primitive)("BC")), ((Primitive)("true")));
    }
    internal static void gotoline()
    {
        // Counts crossings from 1 up to the current crossings value; with 0 crossings the loop
        // body never runs and the robot does not move.
        i = ((Primitive)(1.000000));
        while (true)
        {
            if (!Primitive.ConvertToBoolean(i <= crossings))
            {
                break;
            }
            sen1();
            sen2();
            while (true)
            {
                // The loop follows the line until one of three cases holds: both normalised values
                // are 10 or less; s1 is 10 or less while s2 is 80 or more; or s2 is 10 or less
                // while s1 is 8 or more. For example, s1 5 and s2 50 match none of these, so
                // following continues.
                if (!Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_Or(s1 > ((Primitive)(10.000000)), s2 < ((Primitive)(80.000000))), Primitive.op_Or(s1 < ((Primitive)(8.000000)), s2 > ((Primitive)(10.000000)))), Primitive.op_Or(s1 > ((Primitive)(10.000000)), s2 > ((Primitive)(10.000000))))))
                {
                    break;
                }
                sen1();
                sen2();
                u = s1 - s2;
                SmallBasicEV3Extension.Motor.StartPower(((Primitive)("C")), gray - u * k);
                SmallBasicEV3Extension.Motor.StartPower(((Primitive)("B")), gray + u * k);
            }
            // Stops with the brake flag false, so the motors coast.
            SmallBasicEV3Extension.Motor.Stop(((Primitive)("BC")), ((Primitive)("FALSE")));
            // Except after the last crossing, moves 50 degrees forward at power 20 so the next
            // search does not trigger on the same crossing.
            if (Primitive.ConvertToBoolean(i != crossings))
            {
                SmallBasicEV3Extension.Motor.Move(((Primitive)("Bc")), ((Primitive)(20.000000)), ((Primitive)(50.000000)), ((Primitive)("true")));
            }
            i = i + ((Primitive)(1.000000));
        }
    }
    /// <summary>
    /// Gain for the proportional step; 0.3 turns a difference of 40 into a power change of 12.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive k;
    private static Microsoft.SmallBasic.Library.Primitive min1;
    private static Microsoft.SmallBasic.Library.Primitive max1;
    private static Microsoft.SmallBasic.Library.Primitive min2;
    private static Microsoft.SmallBasic.Library.Primitive max2;
    /// <summary>
    /// Crossing counter, used only inside gotoline.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive i;
    private static Microsoft.SmallBasic.Library.Primitive route;
    /// <summary>
    /// Number of crossings for the next gotoline call; _Main sets it before every call.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive crossings;
    /// <summary>
    /// Used first as the exit flag of the route loop, then as the stop counter from 1 to 6.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive stop;
    private static Microsoft.SmallBasic.Library.Primitive gray;
    /// <summary>
    /// Value read from port 4 by tocolor: 4 or 5 after each call.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive col;
    /// <summary>
    /// Exit flag inside tocolor; it is 0 whenever tocolor is entered.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive found;
    /// <summary>
    /// Raw percentages during calibration, normalised values everywhere after.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive s1;
    private static Microsoft.SmallBasic.Library.Primitive s2;
    /// <summary>
    /// Difference s1 − s2 from the latest steering step.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive u;
}
