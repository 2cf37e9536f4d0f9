/*
 * Form that paints a legend for the 2D map's colours: two vertical height gradients, one for the
 * land-only draw mode and one for the land-and-markers mode, then swatches for an invalid height
 * and for water in each mode, with centred labels. All layout coordinates are computed once in the
 * constructor from the form's width and stored in fields that OnPaint reads on every repaint.
 * Every colour comes from frm2DMapView.PublicMakeColour, so the key follows whatever colouring
 * that method produces.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ByteBooleanConverter;
using QuaraNix;


namespace Populous_IDE
{
    /// <summary>
    /// An instance presents a colour key chart of land heights and water as drawn on the 2D map
    /// </summary>
    public class frmLandColourKey : System.Windows.Forms.Form
	{
		#region Variables

		private System.ComponentModel.IContainer components;

        #region Consts
        /// <summary>
        /// LeftX and RightX are the left edges of the two columns; each column is width wide and
        /// height tall, starting at Y.
        /// </summary>
        int LeftX;
        int Y;
        int RightX;
        int width;
        int height;


        /// <summary>
        /// The right edge of the right column, also used as the right edge of the swatches below.
        /// </summary>
        int endRightX;

        /// <summary>
        /// The invalid swatch sits 10 pixels below the columns and spans from LeftX to endRightX.
        /// </summary>
        int InvalidLeftX;
        int InvalidWidth;
        int InvalidHeight;
        int InvalidLeftY;

        /// <summary>
        /// The two water swatches stack directly below the invalid swatch; ObjWaterLeftY is the top
        /// of the second one.
        /// </summary>
        int WaterLeftX;
        int WaterLeftY;
        int WaterWidth;
        int WaterHeight;
        int ObjWaterLeftY;


        string h20;
        string h20Obj;

        string maxLand;
        string minLand;
        string invalid;
        string x1024;
        string x1;

        /// <summary>
        /// The box within which the height labels are centred; its width is derived from RightX in
        /// the constructor.
        /// </summary>
        int LandTextWidthArea;
        int LandTextHeightArea;

        /// <summary>
        /// Created in the constructor and owned by this form, so Dispose releases it.
        /// </summary>
        private Font TextFont;

        #endregion

        #endregion 

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The font is not registered in components, so it has to be disposed here
				// explicitly.
				TextFont.Dispose();
			}

			base.Dispose( disposing );
		}


        #region Initialize

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmLandColourKey
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(194, 601);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmLandColourKey";
            this.Text = "frmLandColourKey";
            this.Click += new System.EventHandler(this.frmLandColourKey_Click);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Default constructor
        /// </summary>
        public frmLandColourKey()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.Text = "Land Colour key chart";

            #region Constants
            
            width = 50;
            LeftX = 10;
            Y = 10;
            height = 512; 
            // RightX uses the outer Width that InitializeComponent's ClientSize has already set;
            // with a Width of W, the right column runs from W − 70 to W − 20.
            RightX = this.Width - width - LeftX - LeftX; 
            endRightX = RightX + width;

            InvalidLeftX = LeftX;
            // With Y = 10 and height = 512, the invalid swatch starts at 532, the land-mode water
            // swatch at 552 and the other-mode one at 572, so the last swatch ends at 592, inside
            // the 601-pixel client height.
            InvalidLeftY = Y +height + 10;
            InvalidHeight = 20;
            // Equivalent to endRightX − LeftX, so the swatch covers both columns and the gap
            // between them.
            InvalidWidth = -InvalidLeftX + endRightX;

            WaterLeftX = LeftX;
            WaterLeftY = Y + height + 10 + InvalidHeight;
            WaterHeight = 20;
            WaterWidth = -InvalidLeftX + endRightX;

            ObjWaterLeftY = WaterLeftY + WaterHeight;

            h20 = "Water (land mode)";
            h20Obj = "Water (other mode)";

            maxLand = "Max. Height";
            minLand = "Min. Height";
            invalid = "Invalid Land (error)";
            x1024 = "(1024)";
            x1 = "(1)";

            // The width used to centre labels between the columns: RightX minus one column width.
            LandTextWidthArea = RightX-width;
            LandTextHeightArea = 10;

            TextFont = new Font("Comic Sans MS", 8);

            #endregion


            //
            // DoubleBuffer
            //
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            
        }
        #endregion

        #region Paint
        /// <summary>
        /// Draws all land colours
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            //Base Paint
            base.OnPaint(e);

            // Handle to graphics interface
            Graphics gfx = e.Graphics;

            // Only Land Drawing
            Rectangle LandModeColumn = new Rectangle(LeftX, Y, width, height);
            Rectangle OtherModeColumn = new Rectangle(RightX, Y, width, height);

            Rectangle InvalidRange = new Rectangle(InvalidLeftX, InvalidLeftY, InvalidWidth, InvalidHeight);

            Rectangle WaterLandMode = new Rectangle(WaterLeftX, WaterLeftY, WaterWidth, WaterHeight);
            Rectangle WaterOtherMode = new Rectangle(WaterLeftX, ObjWaterLeftY, WaterWidth, WaterHeight);

            Color CurrentColor = Color.Red;
         
            // Row i shows the colour for height MaxHeight − 2·i, so row 0 is MaxHeight and the 512
            // rows step down by 2 each, spanning 1022 height units.
            for (ushort i = 0; i < height; i++)
            {
                CurrentColor = frm2DMapView.PublicMakeColour((ushort)(frm2DMapView.MaxHeight - i * 2), TwoDeeDrawMode.LandOnly);
                // Each row has its own colour, so a Pen is created and disposed per row for each
                // column.
                using (Pen pen = new Pen(CurrentColor)) gfx.DrawLine(pen, LeftX, Y + i, width + LeftX, Y + i);

                CurrentColor = frm2DMapView.PublicMakeColour((ushort)(frm2DMapView.MaxHeight - i * 2), TwoDeeDrawMode.LandAndMarkers);
                using (Pen pen = new Pen(CurrentColor)) gfx.DrawLine(pen, RightX, Y + i, endRightX, Y + i);
               
            }


            // The swatches use fixed heights: 5000 for the invalid box and 0 for the two water
            // boxes, one for each draw mode.
            gfx.FillRectangle(new SolidBrush(frm2DMapView.PublicMakeColour(5000, TwoDeeDrawMode.LandOnly)), InvalidRange);
            gfx.DrawRectangle(new Pen(Color.Black), InvalidRange);

            gfx.FillRectangle(new SolidBrush(frm2DMapView.PublicMakeColour(0, TwoDeeDrawMode.LandOnly)), WaterLandMode);
            gfx.DrawRectangle(new Pen(Color.Black), WaterLandMode);

            gfx.FillRectangle(new SolidBrush(frm2DMapView.PublicMakeColour(0, TwoDeeDrawMode.LandAndMarkers)), WaterOtherMode);
            gfx.DrawRectangle(new Pen(Color.Black), WaterOtherMode);

            // Column outlines are drawn after the gradients so the border lies on top of the
            // coloured rows.
            gfx.DrawRectangle(new Pen(Color.Black), LandModeColumn);
            gfx.DrawRectangle(new Pen(Color.Black), OtherModeColumn);


            // Each height label adds its centring offset to the left column's right edge less 5;
            // "(1024)" sits 15 pixels below "Max. Height", and "(1)" 15 pixels above "Min.
            // Height", which sits 15 pixels above the column bottom.
            cXY TextPos = cGDIFunctions.CentralPaintingPositionXY(maxLand, TextFont, LandTextWidthArea, LandTextHeightArea, gfx);
            gfx.DrawString(maxLand, TextFont, new SolidBrush(Color.Black), LeftX + width + TextPos.x - 5, Y + TextPos.y);

            TextPos = cGDIFunctions.CentralPaintingPositionXY(x1024, TextFont, LandTextWidthArea, LandTextHeightArea, gfx);
            gfx.DrawString(x1024, TextFont, new SolidBrush(Color.Black), LeftX + width + TextPos.x - 5, Y + TextPos.y + 15);

            TextPos = cGDIFunctions.CentralPaintingPositionXY(minLand, TextFont, LandTextWidthArea, LandTextHeightArea, gfx);
            gfx.DrawString(minLand, TextFont, new SolidBrush(Color.Black), LeftX + width + TextPos.x - 5, Y + height + TextPos.y - 15);

            TextPos = cGDIFunctions.CentralPaintingPositionXY(x1, TextFont, LandTextWidthArea, LandTextHeightArea, gfx);
            gfx.DrawString(x1, TextFont, new SolidBrush(Color.Black), LeftX + width + TextPos.x - 5, Y + height + TextPos.y - 15 - 15); 

            TextPos = cGDIFunctions.CentralPaintingPositionXY(invalid, TextFont, InvalidWidth, InvalidHeight, gfx);
            // Invalid and land-mode water labels are yellow, while the other-mode water label is
            // black.
            gfx.DrawString(invalid, TextFont, new SolidBrush(Color.Yellow), InvalidLeftX + TextPos.x, InvalidLeftY + TextPos.y);


            TextPos = cGDIFunctions.CentralPaintingPositionXY(h20, TextFont, WaterWidth, WaterHeight, gfx);
            gfx.DrawString(h20, TextFont, new SolidBrush(Color.Yellow), WaterLeftX + TextPos.x, WaterLeftY + TextPos.y);

            TextPos = cGDIFunctions.CentralPaintingPositionXY(h20Obj, TextFont, WaterWidth, WaterHeight, gfx);

            gfx.DrawString(h20Obj, TextFont, new SolidBrush(Color.Black), WaterLeftX + TextPos.x, ObjWaterLeftY + TextPos.y);
            
            
            
        }
        #endregion

        #region Form Stuff

        /// <summary>
        /// Wired to Click in InitializeComponent; its body is empty, so clicking the form has no
        /// effect.
        /// </summary>
        private void frmLandColourKey_Click(object sender, EventArgs e)
        {
            
        }

        #endregion

        

        
	}
}
