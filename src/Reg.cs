/*
 * Stores and retrieves the program's user settings as named values under the current user's
 * Software\TheCounter registry key. Every method follows the same steps: open Software writable,
 * create TheCounter if it is missing, reopen it writable, read or write its values, then close it.
 * Each load supplies a default for any missing value, so a first run gets defaults without any
 * values being written. Paired load and save methods share value names, so renaming one side
 * breaks the round trip.
 */
using System;
using System.Drawing;
using Microsoft.Win32;

namespace TheCounter
{
	/// <summary>
	/// Summary description for Reg.
	/// </summary>
	public class Reg
	{
		public Reg()
		{
			
		}



		/// <summary>
		/// Builds the rectangle from ROIX, ROIY, ROIWidth and ROIHeight; with nothing saved it is
		/// (0, 0, 100, 100). A stored value that is not numeric makes Convert.ToInt32 throw
		/// FormatException.
		/// </summary>
		public static Rectangle loadDefROI()
        {
            int X;
            int Y;
            int Width;
            int Height;
            Rectangle ret;
            // Software is opened writable because CreateSubKey needs write access to add
            // TheCounter beneath it.
            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            // Reopened after the existence check, so by here the subkey exists and this yields a
            // writable handle in both branches.
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            X= System.Convert.ToInt32(rkSoftware.GetValue("ROIX",0));
            Y= System.Convert.ToInt32(rkSoftware.GetValue("ROIY",0));
            Width=System.Convert.ToInt32(rkSoftware.GetValue("ROIWidth",100));
            Height=System.Convert.ToInt32(rkSoftware.GetValue("ROIHeight",100));
            rkSoftware.Close();
            ret=new Rectangle(X,Y,Width,Height);
            return ret;
            

        }

        /// <summary>
        /// The four fields are Int32, which RegistryKey.SetValue stores as DWORD values under the
        /// names loadDefROI reads.
        /// </summary>
        public static void saveDefROI(Rectangle defROI) {
            

            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            rkSoftware.SetValue("ROIX",defROI.X);
            rkSoftware.SetValue("ROIY",defROI.Y);
            rkSoftware.SetValue("ROIWidth",defROI.Width);
            rkSoftware.SetValue("ROIHeight",defROI.Height);            
            rkSoftware.Close();
            
            

        }

        /// <summary>
        /// Rebuilds an opaque colour from ROIColorR, ROIColorG and ROIColorB, each defaulting to
        /// 255, which gives white. Convert.ToByte throws OverflowException for a stored number
        /// outside 0 to 255.
        /// </summary>
        public static Color loadROIColor() {
            byte R;
            byte G;
            byte B;

            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            R= System.Convert.ToByte(rkSoftware.GetValue("ROIColorR",255));
            G= System.Convert.ToByte(rkSoftware.GetValue("ROIColorG",255));
            B=System.Convert.ToByte(rkSoftware.GetValue("ROIColorB",255));
            rkSoftware.Close();
            return System.Drawing.Color.FromArgb(R,G,B);
        }

        /// <summary>
        /// Alpha is dropped, and loadROIColor always returns an opaque colour. The channels are
        /// bytes, not Int32, so SetValue stores them as text such as "255", which Convert.ToByte
        /// parses on load.
        /// </summary>
        public static void saveROIColor(Color color) {
                        
            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            rkSoftware.SetValue("ROIColorR",color.R);
            rkSoftware.SetValue("ROIColorG",color.G);
            rkSoftware.SetValue("ROIColorB",color.B);            
            rkSoftware.Close();            
        }

        /// <summary>
        /// Returns the HelpFile string, or "TheCounter" when the value is absent; the name is not
        /// checked against any file here.
        /// </summary>
        public static string loadHelp() {
            string filename;
            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            filename= System.Convert.ToString(rkSoftware.GetValue("HelpFile","TheCounter"));
            rkSoftware.Close();
            return filename;
        }
        /// <summary>
        /// Unit settings as loadUnit returns them: a display name, a factor that showAttrib
        /// multiplies image dimensions by, and a ruler size that FormUnit limits to 1 through 1000.
        /// </summary>
        public struct unit    {
            public string name;
            public double factor;
            public int ruler;
        }
        public static unit loadUnit() {
            unit ret;

            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            ret.name=System.Convert.ToString(rkSoftware.GetValue("UnitName","Pixels"));
            ret.factor=System.Convert.ToDouble(rkSoftware.GetValue("Factor",1.0f));
            ret.ruler=System.Convert.ToInt32(rkSoftware.GetValue("Ruler",10));
            rkSoftware.Close();
            return ret;
        }

        public static void saveUnit(string name, decimal factor, int ruler) {
                        
            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            rkSoftware.SetValue("UnitName",name);
            rkSoftware.SetValue("Factor",factor);
            rkSoftware.SetValue("Ruler",ruler);            
            rkSoftware.Close();            
        }

        /// <summary>
        /// One named colour per class; loadClasses and saveClasses handle exactly six.
        /// </summary>
        public struct particleClass	{
            public string name;
            public System.Drawing.Color color;
        }

        /// <summary>
        /// Returns a new six-element array. Value names come from the index: for i = 2 they are
        /// c2Name, c2r, c2g and c2b, with defaults "Class2" and white.
        /// </summary>
        public static particleClass[] loadClasses() {
            particleClass[] ret = new particleClass[6];

            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            for (int i=0;i<6; i++) {
                ret[i].name=System.Convert.ToString(
                    rkSoftware.GetValue("c"+i.ToString()+"Name","Class"+i.ToString()));
                byte R= System.Convert.ToByte(rkSoftware.GetValue("c"+i.ToString()+"r",255));
                byte G= System.Convert.ToByte(rkSoftware.GetValue("c"+i.ToString()+"g",255));
                byte B= System.Convert.ToByte(rkSoftware.GetValue("c"+i.ToString()+"b",255));
                ret[i].color=System.Drawing.Color.FromArgb(R,G,B);
            }
            rkSoftware.Close();
            return ret;
        }

        /// <summary>
        /// Writes entries 0 through 5 under the names loadClasses reads. A shorter array throws
        /// IndexOutOfRangeException after the earlier entries are already written; elements past
        /// index 5 are ignored.
        /// </summary>
        public static void saveClasses(particleClass[] pClass) {
            
            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            for (int i=0;i<6; i++) {
                rkSoftware.SetValue("c"+i.ToString()+"Name",pClass[i].name);
                rkSoftware.SetValue("c"+i.ToString()+"r",pClass[i].color.R);
                rkSoftware.SetValue("c"+i.ToString()+"g",pClass[i].color.G);
                rkSoftware.SetValue("c"+i.ToString()+"b",pClass[i].color.B);
            }
            rkSoftware.Close();
            return;
        }

        /// <summary>
        /// Returns two ints by position: index 0 is frameSize (default 8), index 1 is frameAlpha
        /// (default 127); saveLabelProps uses the same positions.
        /// </summary>
        public static int[] loadLabelProps() {
            int[] ret = new int[2];
            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            ret[0]=System.Convert.ToInt32(rkSoftware.GetValue("frameSize",8));
            ret[1]=System.Convert.ToInt32(rkSoftware.GetValue("frameAlpha",127));
            rkSoftware.Close();
            return ret;
        }
        
        /// <summary>
        /// A one-element array writes frameSize, then throws IndexOutOfRangeException before
        /// frameAlpha.
        /// </summary>
        public static void saveLabelProps(int[] props) {
            
            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            rkSoftware.SetValue("frameSize",props[0]);
            rkSoftware.SetValue("frameAlpha",props[1]);
            rkSoftware.Close();
            return;
        }

	    /// <summary>
	    /// Defaults to true. saveTakeScreen passes a bool, which SetValue stores as the text "True"
	    /// or "False"; Convert.ToBoolean parses that text back, ignoring case.
	    /// </summary>
	    public static bool loadTakeScreen() {            
            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            bool ret=System.Convert.ToBoolean(rkSoftware.GetValue("TakeScreens",true));
            rkSoftware.Close();
            return ret;
        }

        public static void saveTakeScreen(bool b) {
                                    
            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            rkSoftware.SetValue("TakeScreens",b);                                                                  
            rkSoftware.Close();
            return;
        }

        /// <summary>
        /// Same scheme as loadROIColor but under FrameColorR, FrameColorG and FrameColorB, so the
        /// two colours are kept apart; the default is also white.
        /// </summary>
        public static Color loadLabelColor() {
            byte R;
            byte G;
            byte B;

            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            R= System.Convert.ToByte(rkSoftware.GetValue("FrameColorR",255));
            G= System.Convert.ToByte(rkSoftware.GetValue("FrameColorG",255));
            B=System.Convert.ToByte(rkSoftware.GetValue("FrameColorB",255));
            rkSoftware.Close();
            return System.Drawing.Color.FromArgb(R,G,B);
        }

        /// <summary>
        /// No alpha is stored with this colour; frameAlpha from saveLabelProps is the only alpha
        /// this class keeps.
        /// </summary>
        public static void saveLabelColor(Color color) {
                        
            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            rkSoftware.SetValue("FrameColorR",color.R);
            rkSoftware.SetValue("FrameColorG",color.G);
            rkSoftware.SetValue("FrameColorB",color.B);                                                                
            rkSoftware.Close();
            return;
        }

        /// <summary>
        /// Returns three ints by position: shapeType (default 0), shapeWidth (default 16) and
        /// shapeHeight (default 16).
        /// </summary>
        public static int[] loadShape() {
            int[] ret = new int[3];
            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            ret[0]=System.Convert.ToInt32(rkSoftware.GetValue("shapeType",0));
            ret[1]=System.Convert.ToInt32(rkSoftware.GetValue("shapeWidth",16));
            ret[2]=System.Convert.ToInt32(rkSoftware.GetValue("shapeHeight",16));
            rkSoftware.Close();
            return ret;
        }
        
        /// <summary>
        /// Expects loadShape's three-element layout; fewer elements throw IndexOutOfRangeException
        /// partway through the writes.
        /// </summary>
        public static void saveShape(int[] shp) {
            
            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            rkSoftware.SetValue("shapeType",shp[0]);
            rkSoftware.SetValue("shapeWidth",shp[1]);
            rkSoftware.SetValue("shapeHeight",shp[2]);
            rkSoftware.Close();
            return;
        }

        /// <summary>
        /// Stored as text like TakeScreens, under TabReset, with true when absent.
        /// </summary>
        public static bool loadTabReset() {            
            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            bool ret=System.Convert.ToBoolean(rkSoftware.GetValue("TabReset",true));
            rkSoftware.Close();
            return ret;
        }

        public static void saveTabReset(bool b) {
                                    
            RegistryKey rkSoftware=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
            if(rkSoftware.OpenSubKey("TheCounter",true)==null){
                rkSoftware.CreateSubKey("TheCounter");
            }
            rkSoftware=rkSoftware.OpenSubKey("TheCounter",true);
            rkSoftware.SetValue("TabReset",b);                                                                  
            rkSoftware.Close();
            return;
        }




	}
}
