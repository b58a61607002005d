using System.Drawing;
using System.Reflection;
using System.Globalization;
using System.Diagnostics;
using System.IO;

namespace RaltaLia.Instruments.LVChopperCTRL.Resources.Translation
{
    class Images
    {
        private static string res = @"\LVChopperCTRL.ExternalRes.dll";
        private static string entryAssemblyDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + @"\";

        internal static string Culture
        {
            get
            {
                return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            }
        }

        internal static string ResPath
        {
            get
            {
                return (entryAssemblyDir + Culture + res);
            }
        }

        internal static Assembly ResAssembly
        {
            get
            {
                Assembly resAssembly;

                try
                {
                    resAssembly = Assembly.LoadFrom(ResPath);
                }

                catch (FileNotFoundException e)
                {
                    resAssembly = Assembly.LoadFrom(entryAssemblyDir + @"en\" + res);
                    // We load the default assembly.
                    Trace.WriteLine("LVChopperCtrlImageRes: " + e.ToString());
                }

                return resAssembly;
            }
        }

        #region Images

        internal static Bitmap Boost_Chopper
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Boost_Chopper.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap Boost_Chopper_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Boost_Chopper_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap Buck_Boost_Chopper
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Buck_Boost_Chopper.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
       
        internal static Bitmap Buck_Boost_Chopper_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Buck_Boost_Chopper_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap Buck_Chopper_HS_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Buck_Chopper_HS_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
        
        internal static Bitmap Buck_Chopper_LS_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Buck_Chopper_LS_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap Buck_Choppers_HS
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Buck_Choppers_HS.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap Buck_Choppers_LS
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Buck_Choppers_LS.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap Four_Quadrant_Chopper
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Four_Quadrant_Chopper.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap Four_Quadrant_Chopper_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Four_Quadrant_Chopper_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
        
        internal static Bitmap Single_Phase_Uni
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Single_Phase_Uni.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap Single_Phase_Bip
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Single_Phase_Bip.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap Single_Phase_Uni_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Single_Phase_Uni_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap Single_Phase_Bip_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Single_Phase_Bip_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap Three_Phase_180
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Three_Phase_180.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
        
        internal static Bitmap Three_Phase_180_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Three_Phase_180_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
        
        internal static Bitmap Three_Phase_PWM
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Three_Phase_PWM.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
        
        internal static Bitmap Three_Phase_PWM_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Three_Phase_PWM_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap Three_Phase_VF_Diagram_And_Graph
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Three_Phase_VF_Diagram_And_Graph.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
        
        internal static Bitmap Three_Phase_VF_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Three_Phase_VF_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap FeedBack_BuckChopper
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Buck_chopper_with_feedback.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
        
        internal static Bitmap FeedBack_BoostChopper
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Boost_chopper_with_feedback.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
        
        internal static Bitmap FeedBack_BuckChopper_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Buck_Chopper_With_Feedback_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
        
        internal static Bitmap FeedBack_BoostChopper_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Boost_Chopper_With_Feedback_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
        
        internal static Bitmap Insulated_DC_To_DC_Converter_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Insulated_DC_To_DC_Converter_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
        
        internal static Bitmap Insulated_DC_To_DC_Converter
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Insulated_DC_To_DC_Converter.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
        
        internal static Bitmap DFIG_Scada
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("DFIG_Scada.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

		internal static Bitmap DFIG_Scada_Schematic
		{
			get
			{
				Stream imageStream = ResAssembly.GetManifestResourceStream("DFIG_Scada_Schematic.jpg");

				if (imageStream != null)
					return (Bitmap)Image.FromStream(imageStream);
				else
					return null;
			}
		}
        
        internal static Bitmap DFIG_Scada_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("DFIG_Scada_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
        
        internal static Bitmap Four_Quadrant_DC_Motor_Drive
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Four_Quadrant_DC_Motor_Drive.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }
        
        internal static Bitmap Four_Quadrant_DC_Motor_Drive_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Four_Quadrant_DC_Motor_Drive_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap Four_Quadrant_DC_Motor_Drive_Without_CC
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Four_Quadrant_DC_Motor_Drive_Without_CC.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        internal static Bitmap Four_Quadrant_DC_Motor_Drive_Without_CC_Facade
        {
            get
            {
                Stream imageStream = ResAssembly.GetManifestResourceStream("Four_Quadrant_DC_Motor_Drive_Without_CC_Facade.jpg");

                if (imageStream != null)
                    return (Bitmap)Image.FromStream(imageStream);
                else
                    return null;
            }
        }

        #endregion

        public Images()
        {
        }
    }
}
