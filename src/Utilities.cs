/*
 * Static helpers for image display: clamping a rectangle inside an image, picking a zoom ratio
 * that fits an image to a client area, and building a caption from that ratio and the units from
 * Reg.loadUnit.
 */
using System;
using System.Drawing;

namespace TheCounter
{
	/// <summary>
	/// Summary description for Utilities.
	/// </summary>
	public class Utilities
	{
		public Utilities()
		{
		}

        /// <summary>
        /// Shrinks size first, then shifts position, so Right and Bottom end at most two below the
        /// image size; image 100 wide, X 90, Width 20 becomes X 78. Negative coordinates clamp to
        /// 0.
        /// </summary>
        public static Rectangle checkBounds(System.Drawing.Image baseImage,Rectangle rect) {
            while (rect.Width>= baseImage.Width-1) {
                rect.Width -=1;                            
            }
            while (rect.Height>= baseImage.Height-1) {
                rect.Height -=1;                            
            }
            while (rect.Right>= baseImage.Width-1) {
                rect.X -=1;                            
            }
            while (rect.Bottom >= baseImage.Height-1) {
                rect.Y -=1;                            
            }
            if (rect.X<0) {
                rect.X=0;
            }
            if (rect.Y<0) {
                rect.Y=0;
            }
            return rect;
        }


        public static float  fitImage(Size size,Size clientSize) {
            float width=size.Width;
            float clientWidth=clientSize.Width;
            float height=size.Height;
            float clientHeight=clientSize.Height;
            // The 0.002 margin keeps the image inside; 800x600 into 400x400 gives min(0.498,
            // 0.664...) = 0.498.
            float ratio1=clientWidth/width-0.002f;
            float ratio2=clientHeight/height-0.002f;
            return System.Math.Min(ratio2,ratio1);            

        }

        public static string showAttrib(float ratio,Image baseImage,string name)        {
            Reg.unit units;
            string picWidth;
            string picHeight;
            units =Reg.loadUnit();
            picWidth=(baseImage.PhysicalDimension.Width * units.factor).ToString("F2");
            picHeight=(baseImage.PhysicalDimension.Height * units.factor).ToString("F2");
            return "TheCounter: "+name+" ["+ratio.ToString("0.00")+"X] ["+picWidth+"x"+picHeight+" "+units.name+
                "] ["+(1.0/units.factor).ToString("F2")+" pixels/"+units.name+"]";
        }



    }
}
