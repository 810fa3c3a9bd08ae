/*
 * Main steps the temperature up by 1 K from T2 while it stays below T1. At each step it multiplies
 * the molecular conductance of one tube (length l1+l2, diameter the mean of d1 and d2) by a
 * pressure-dependent flow correction and an elbow factor. It writes each temperature and result as
 * a tab-separated row to a .dat file and to the console. The static fields hold the geometry,
 * temperatures, gas constants and outlet pressure that the helpers read.
 */
using System;
using System.IO;

namespace ConductanceCalculator
{
    class Program
    {
        public static double l1 = 0.035;
        public static double d1 = 0.003;
        public static double l2 = 0.025;
        public static double a = 0.01;
        public static double b = 0.015;
        public static double d2 = 0.0025;
        public static double l = 0.06;
        public static double T1 = 300;
        public static double T2 = 10;
        public static double kb = 1.38065e-23;
        public static double amu = 1.66054e-27;
        public static double pi = Math.PI;
        public static double etaH = 0.000006;
        public static double etaH2 = 0.0000086;
        public static double MH = 1;
        public static double MH2 = 2;
        public static double dH = 0.0000000001;
        public static double dH2 = 0.00000000013;
        public static double pOut = 0.001;



        static double MilibarToPascal(double mbar)
        {
            return 100*mbar;
        }

        /// <summary>
        /// The 0.7 factor always applies, and discharge doubles the result: 30 Pa gives 21 Pa, or
        /// 42 Pa with discharge set.
        /// </summary>
        static double TubePressure(double p, bool discharge = false)
        {
            return discharge ? p*0.7*2 : p*0.7;
        }

        public static double ShortTubeCoefficient(double length, double diameter)
        {
            // The length-to-diameter ratio drives the factor. For c = 1 the result is 27/70, about
            // 0.39.
            double c = length / diameter;

            return (15 * c + 12 * c * c) / (20 + 38 * c + 12 * c * c);
        }

        public static double ElbowCoefficient(double length, double diameter)
        {
            double c = length / diameter;
            double h = 0 * diameter;
            double le = length + h;
            double lambda2 = le / diameter;
            
            // The factor is the ratio of the conductance at the effective length le to the one at
            // the plain length: short-tube coefficient over length, so the length ratio cancels.
            return ((15 + 12 * lambda2) / (20 + 38 * lambda2 + 12 * lambda2 * lambda2)) * ((20 + 38 * c + 12 * c * c)/(15 + 12 * c));
        }

        public static double MolecularConductance(double length, double diameter, double temperature, double mass)
        {
            return (1.0 / 3)*(Math.Pow(diameter,3) / length) * Math.Sqrt(pi * kb * temperature / (2*mass));
        }

        public static double MixedCoefficient(double pressure, double diameter)
        {
            // Pressure is multiplied by diameter before it enters the fit, so at zero pressure the
            // coefficient is exactly 1.
            double p = pressure * diameter;
            return (1 + 201 * p + 2647 * Math.Pow(p,2)) / (1 + 236 * p);
        }

        public static double ViscousConductance(double length, double diameter, double viscosity, double entrancePressure, double exitPressure)
        {
            return pi * Math.Pow(diameter,4) / (128 * viscosity * length) * (entrancePressure + exitPressure) / 2;
        }

        public static double Alpha(double temperature)
        {
            double a = 45;
            double b = 20;
            double c = 80;
            // This is a Gaussian in temperature, centred at 80 with width 20 and scaled by 45. Its
            // peak value, at 80, is about 0.90.
            return a * (1 / (b * Math.Sqrt(2*pi))) * Math.Exp(-0.5*Math.Pow((temperature-c)/b,2));
        }

        public static double Mass(double temperature)
        {
            // The two molar masses are blended with Alpha as the weight on MH, and amu converts
            // the result to kilograms.
            return (Alpha(temperature) * MH + (1 - Alpha(temperature)) * MH2) * amu;
        }

        static void Main(string[] args)
        {
            bool isHydrogen = true;

            double eta, pressure, mass, surface;

            double temperature = T2;

            if (isHydrogen)
            {
                eta = etaH;
                // 0.3 mbar becomes 30 Pa and then 42 Pa. With pOut, the flow correction sees a
                // mean pressure of about 21 Pa and a diameter of 0.00275 m, which gives a
                // coefficient of about 1.47.
                pressure = TubePressure(MilibarToPascal(0.3),true);
                mass = MH * amu;
                surface = pi * dH * dH / 4;
            }
            else
            {
                eta = etaH2;
                pressure = TubePressure(MilibarToPascal(0.3),true);
                mass = MH2*amu;
                surface = pi * dH2 * dH2 / 4;

                
            }
            double conductance = 0;

            // The pressure is appended to the file name, so this run writes to a name ending in
            // 42.dat.
            StreamWriter sw = new StreamWriter("conductance-mixed1" + pressure + ".dat");

            



            // The loop starts at 10 and stops below 300, so it writes 290 rows.
            while(temperature < T1)
            {
                conductance = MolecularConductance(l1+l2,(d1+d2)/2,temperature,mass) * MixedCoefficient(0.5*(pressure + pOut), (d1+d2)/2) * ElbowCoefficient(l1+l2,(d1+d2)/2);
                sw.WriteLine(temperature+"\t"+conductance);
                // The console shows the conductance times 1000, while the file keeps the unscaled
                // value.
                Console.WriteLine(temperature + "\t" + conductance*1000);
                temperature++;
            }
            sw.Close();
            sw.Dispose();

            Console.ReadKey();
        }
    }
}
