using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using QuaraNix;

namespace Populous_IDE
{
    public partial class frm2DMapView : Form
    {
        public delegate void ImgBoxMouseMove(cDmkpPoint Windows_point, TwoDeeMapDisplaySize FactorNumber);
        public event ImgBoxMouseMove OnImgMouseMove;
        public delegate void ImgBoxMouseDown(MouseButtons button, cDmkpPoint Windows_point);
        public event ImgBoxMouseDown OnImgMouseDown;
        public delegate void ImgBoxMouseUp(MouseButtons button, cDmkpPoint Windows_point);
        public event ImgBoxMouseUp OnImgMouseUp;

        public delegate void OnHide();
        public event OnHide HideEvent;
        public delegate void OnShow();
        public event OnShow ShowEvent;
        
        const int WMTaskbarRClick = 0x0313;
		const int max_objects = 2000;
        const int max_markers = 256;
        public const int PopMapW_H = 128;
        public const int MaxHeight = 1024;

        private static byte baseGreen = 40;
        private static byte baseBlue = 10;
        /// <summary>
        /// With baseGreen 40 this is 215, the span of green shades available above the base so that
        /// full height reaches 255.
        /// </summary>
        private static byte steps = (byte)(255 - baseGreen);
        /// <summary>
        /// Integer division 1 / steps is 0 for any steps above 1 (here steps is 215), so red always
        /// comes out as 0 and land colours carry no red channel.
        /// </summary>
        private static byte red = (byte)((1 / steps) * baseGreen);

        static Color InvalidLandHeight = Color.Red;
        static Color WaterColour = Color.LightBlue;
        static Color NormalWaterColour = Color.FromArgb(255, 50, 0, 255);

        cByteArrayPicture bMap = new cByteArrayPicture(PopMapW_H, PopMapW_H);//stops form constructor defaulting to random size

        int FactorNumber = 4; //each value corresponds to a single square on the screen 
        cMapManager Map = new cMapManager();
        int MapX;
        int MapY; //start x and y of square to be drawn

        MouseButtons MouseButton;
        bool MouseMoving = false;

        TwoDeeDrawMode D_Mode;
        System.Windows.Forms.Timer FlashTimer = new System.Windows.Forms.Timer();
        bool flash = true;
        bool flashNow = false;
        bool ShowObjects = true;
        int FlashInterval = 1000;
        TwoDeeMapDisplaySize DisplayMode = TwoDeeMapDisplaySize.Factor4;

        /// <summary>
        /// Constructor for the map2d object
        /// </summary>
        public frm2DMapView()
        {
            InitializeComponent();
            MapX = 0;
            MapY = 0;
            SetMapDisplayMode(DisplayMode);

          

        }
        public System.Drawing.Bitmap BMP
        {
            get { return bMap.getBitmap(); }
        }
        public cDmkpPoint PopMapXY
        {
            get { return new cDmkpPoint(MapX, MapY, DisplayMode, CoordinatesMode.Populous); }
        }
        public MouseButtons MouseButtonPressed
        {
            get { return MouseButton; }
        }
        public bool MouseIsMoving
        {
            get { return MouseMoving; }
        }
        public TwoDeeDrawMode EditingMode
        {
            get { return D_Mode; }
            set { D_Mode = value; }
        }
        public bool FlashSelected
        {
            get { return flash; }
            set { flash = value; }
        }
        public bool Show_Objects
        {
            get { return ShowObjects; }
            set { ShowObjects = value; DrawAll(); }
        }
        public int Flash_Interval
        {
            get { return FlashInterval; }
            set
            {
                FlashInterval = value;
                // Zero or a negative interval is replaced with 1000 milliseconds, because a timer
                // interval must be positive.
                if (FlashInterval < 1)
                {
                    FlashInterval = 1000;
                }
                FlashTimer.Interval = FlashInterval;
            }
        }
        public TwoDeeMapDisplaySize Display
        {
            get { return DisplayMode; }
            set
            {
                SetMapDisplayMode(value);
            }
        }
        private void SetMapDisplayMode(TwoDeeMapDisplaySize D)
        {
            // The enum value itself is used as the pixels-per-tile factor, so the enum members
            // must hold the numeric scale they name.
            FactorNumber = (int)D;
            DisplayMode = D;
            // The client area is the map in tiles times the pixels per tile; the extra 6 and 26
            // pixels allow for the tool window border and caption. At Factor4 this gives 518 by
            // 538.
            this.Width = (((int)D) * PopMapW_H) + 6;
            this.Height = (((int)D) * PopMapW_H) + 26;
            // The picture is rebuilt at the new scale, so anything drawn before is lost and
            // DrawAll must follow to repaint it.
            bMap = new cByteArrayPicture(FactorNumber * PopMapW_H, FactorNumber * PopMapW_H);
            DrawAll();
        }
		private void ChangeDockStyleEvent(object sender, System.EventArgs e)
		{
            DockStateChangeResize();
		}
        private void DockStateChangeResize()
        {
            // Docking can change the size of the form, so the size is put back to the one fixed by
            // the current factor.
            this.Width = (PopMapW_H * FactorNumber) + 6;
            this.Height = (PopMapW_H * FactorNumber) + 26;        
        }
        /// <summary>
        /// Draw the whole map, with the markers or objects of the current editing mode
        /// </summary>
        public void DrawAll()
        {
            for (int x = 0; x < PopMapW_H; x++)
            {
                for (int y = 0; y < PopMapW_H; y++)
                {
                    DrawTile(x, y, false);
                }
            }
            
            if (D_Mode == TwoDeeDrawMode.LandAndMarkers)
            {
                // In marker mode objects are still shown when wanted, but at a quarter of their
                // alpha so the markers stay readable.
                if (Show_Objects)
				{ DrawAllObjects(0.25,0.25); }
                // Every marker slot up to max_markers is drawn; this loop does not skip unused
                // ones.
                for (int i = 0; i < max_markers; i++)
                {
                    Marker M = Map.HDRData.GetMarker(i);
                    // At small factors the outline is left off, because an outline would cover
                    // most of a square that small.
                    if (FactorNumber > 4)
                    {
                        // Marker and object coordinates are halved before scaling, so they are on
                        // a grid twice as fine as the 128 by 128 land tiles. Note x and y are
                        // passed swapped here compared with DrawTile.
                        bMap.drawRectangle(M.y / 2 * FactorNumber, M.x / 2 * FactorNumber, (int)(FactorNumber * 0.9), (int)(FactorNumber * 0.9), M.Selected ? Color.Yellow : Color.Red, Color.Black);
                    }
                    else
                    {
                        bMap.drawRectangle(M.y / 2 * FactorNumber, M.x / 2 * FactorNumber, (int)(FactorNumber * 0.9), (int)(FactorNumber * 0.9), M.Selected ? Color.Yellow : Color.Red);
                    }
                    
                }
            }
            else if (D_Mode == TwoDeeDrawMode.LandAndObjects)
            {
                DrawAllObjects(1,1);
            }
            imgMap.Image = bMap.getBitmap();//set new bitmap
        }
        /// <summary>
        /// This function determines which objects should be visible in this editing mode given the show objects flag and current mode, and then draws as necesscary
        /// </summary>
        private void DrawAllObjects()
        {
            if (D_Mode == TwoDeeDrawMode.LandAndMarkers && Show_Objects)
            { DrawAllObjects(0.25, 0.25); return; }
            if (D_Mode == TwoDeeDrawMode.LandAndObjects)
            { DrawAllObjects(1, 1); }
        }
        /// <summary>
        /// Draws all the objects onto the pictureBox at the coordinates they are located, The object also as a yellow surrounding square if it is selected
        /// </summary>
        public void DrawAllObjects(double normal, double buildings)
        {
            // A factor of zero would make the colours fully transparent, so zero is treated as no
            // change (factor 1).
            if (buildings == 0) { buildings = 1; } if (normal == 0) { normal = 1; }
            for (int i = 0; i < max_objects; i++)
            {
                if (!Map.objs[i].isEmpty())
                {
                    //create rectangle in drawing region for each object in the game
                    if (FactorNumber < 5)
                    {
                        bMap.drawRectangle(Map.objs[i].uy / 2 * FactorNumber, Map.objs[i].ux / 2 * FactorNumber, (int)(FactorNumber * 1.5), (int)(FactorNumber * 1.5), ModifyTransparency(normal, Map.objs[i].TribeColour), Map.objs[i].Selected ? ModifyTransparency(normal, Color.Yellow) : ModifyTransparency(normal, Color.Black));
                        // A selected land bridge effect also shows its second end point in pink.
                        if (Map.objs[i].Selected && Map.objs[i].IsEffectLandBridge())
                        {
                            bMap.drawRectangle(Map.objs[i].E_LB_Y / 2 * FactorNumber, Map.objs[i].E_LB_X / 2 * FactorNumber, (int)(FactorNumber * 1.5), (int)(FactorNumber * 1.5), ModifyTransparency(normal, Color.Pink), ModifyTransparency(normal, Color.Black));
                        }
                    }
                    else if (FactorNumber == 5)
                    {
                        bMap.drawRectangle(Map.objs[i].uy / 2 * FactorNumber, Map.objs[i].ux / 2 * FactorNumber, (int)(FactorNumber * 1.0), (int)(FactorNumber * 1.0), ModifyTransparency(normal, Map.objs[i].TribeColour), Map.objs[i].Selected ? ModifyTransparency(normal, Color.Yellow) : ModifyTransparency(normal, Color.Black));
                        if (Map.objs[i].Selected && Map.objs[i].IsEffectLandBridge())
                        {
                            bMap.drawRectangle(Map.objs[i].E_LB_Y / 2 * FactorNumber, Map.objs[i].E_LB_X / 2 * FactorNumber, (int)(FactorNumber * 1.0), (int)(FactorNumber * 1.0), ModifyTransparency(normal, Color.Pink), ModifyTransparency(normal, Color.Black));
                        }
                    }
                    else if (Map.objs[i].ugroup != 2)
                    {
                        bMap.drawRectangle(Map.objs[i].uy / 2 * FactorNumber, Map.objs[i].ux / 2 * FactorNumber, (int)(FactorNumber * 0.9), (int)(FactorNumber * 0.9), ModifyTransparency(normal, Map.objs[i].TribeColour), Map.objs[i].Selected ? ModifyTransparency(normal, Color.Yellow) : ModifyTransparency(normal, Color.Black));
                        if (Map.objs[i].Selected && Map.objs[i].IsEffectLandBridge())
                        {
                            bMap.drawRectangle(Map.objs[i].E_LB_Y / 2 * FactorNumber, Map.objs[i].E_LB_X / 2 * FactorNumber, FactorNumber, FactorNumber, ModifyTransparency(normal, Color.Pink), ModifyTransparency(normal, Color.Black));
                        }
                    }
                    else //buildings
                    {
                        int angle = Map.objs[i].uangle;
                        BuildingSize state = BuildingSize.getBuildingSize(Map.objs[i].utype);
                        // Angles 1 and 3 are a quarter turn, so the building footprint swaps width
                        // and height; square buildings need no swap.
                        double width = state.width, height = state.height; if ((angle == 1) || (angle == 3)) { if (height != width) { double temp = height; height = width; width = temp; } }
                        bMap.drawRectangle(Map.objs[i].uy / 2 * FactorNumber, Map.objs[i].ux / 2 * FactorNumber, (int)(FactorNumber * width), (int)(FactorNumber * height), ModifyTransparency(buildings, Map.objs[i].TribeColour), Map.objs[i].Selected ? ModifyTransparency(buildings, Color.Yellow) : ModifyTransparency(buildings, Color.Black));
                    }

                }
            }
        }
        private Color ModifyTransparency(double factor, Color Colour)
        {
            // A factor of 1 returns the colour unchanged; any other factor scales only the alpha,
            // for example 0.25 times 255 gives 63.
            if (factor == 1) { return Colour; }
            return Color.FromArgb((int)(factor * Colour.A), Colour.R, Colour.G, Colour.B);
        }
        /// <summary>
        /// Sets and unsets render of all selected objects to create a flashing effect. occurs each tick of a timer. toggles the image
        /// </summary>
        public void FlashObject()
        {
            if (D_Mode == TwoDeeDrawMode.LandAndMarkers)
            {//marker routine
                for (int i = 0; i < max_markers; i++)
                {
                    // Markers here are read through Header, while DrawAll and DrawMarker read
                    // through HDRData.
                    Marker M = Map.Header.GetMarker(i);
                    if (M.Selected)
                    {

                        if (FactorNumber > 4)
                        {
                            // When flashNow is set the marker is drawn white, and when clear it is
                            // drawn in its normal colours, so each timer tick changes its look.
                            bMap.drawRectangle(M.y / 2 * FactorNumber, M.x / 2 * FactorNumber, (int)(FactorNumber * 0.9), (int)(FactorNumber * 0.9), flashNow ? Color.White : M.Selected ? Color.Yellow : Color.Red, flashNow ? Color.White : Color.Black);
                        }
                        else if (flashNow)
                        {
                            bMap.drawRectangle(M.y / 2 * FactorNumber, M.x / 2 * FactorNumber, (int)(FactorNumber * 0.9), (int)(FactorNumber * 0.9), Color.White, Color.White);
                        }
                        else
                        {
                            bMap.drawRectangle(M.y / 2 * FactorNumber, M.x / 2 * FactorNumber, (int)(FactorNumber * 0.9), (int)(FactorNumber * 0.9), M.Selected ? Color.Yellow : Color.Red);
                        }
                    }
                }
            }
            else if (D_Mode == TwoDeeDrawMode.LandAndObjects)
            {//object routine
                for (int i = 0; i < max_objects; i++)
                {
                    // Only selected, non-empty objects are redrawn on a tick; everything else
                    // keeps what the last full draw left.
                    if (Map.objs[i].Selected && !Map.objs[i].isEmpty())
                    {
                        //create rectangle in drawing region for each object in the game
                        if (FactorNumber < 5)
                        {
                            // On the flash phase the fill switches to the tribe flash colour and
                            // the border to white; off the phase the normal colours come back.
                            bMap.drawRectangle(Map.objs[i].uy / 2 * FactorNumber, Map.objs[i].ux / 2 * FactorNumber, (int)(FactorNumber * 1.5), (int)(FactorNumber * 1.5), flashNow ? Map.objs[i].TribeColourFLASH : Map.objs[i].TribeColour, flashNow ? Color.White : Map.objs[i].Selected ? Color.Yellow : Color.Black);
                            if (Map.objs[i].Selected && Map.objs[i].IsEffectLandBridge())
                            {
                                bMap.drawRectangle(Map.objs[i].E_LB_Y / 2 * FactorNumber, Map.objs[i].E_LB_X / 2 * FactorNumber, (int)(FactorNumber * 1.5), (int)(FactorNumber * 1.5), flashNow ? Color.Red : Color.Pink, flashNow ? Color.Pink : Color.Black);
                            }
                        }
                        else if (FactorNumber == 5)
                        {
                            bMap.drawRectangle(Map.objs[i].uy / 2 * FactorNumber, Map.objs[i].ux / 2 * FactorNumber, (int)(FactorNumber * 1.0), (int)(FactorNumber * 1.0), flashNow ? Map.objs[i].TribeColourFLASH : Map.objs[i].TribeColour, flashNow ? Color.White : Map.objs[i].Selected ? Color.Yellow : Color.Black);
                            if (Map.objs[i].Selected && Map.objs[i].IsEffectLandBridge())
                            {
                                bMap.drawRectangle(Map.objs[i].E_LB_Y / 2 * FactorNumber, Map.objs[i].E_LB_X / 2 * FactorNumber, (int)(FactorNumber * 1.0), (int)(FactorNumber * 1.0), flashNow ? Color.Red : Color.Pink, flashNow ? Color.Pink : Color.Black);
                            }
                        }
                        else if (Map.objs[i].ugroup != 2)
                        {
                            bMap.drawRectangle(Map.objs[i].uy / 2 * FactorNumber, Map.objs[i].ux / 2 * FactorNumber, (int)(FactorNumber * 0.9), (int)(FactorNumber * 0.9), flashNow ? Map.objs[i].TribeColourFLASH : Map.objs[i].TribeColour, flashNow ? Color.White : Map.objs[i].Selected ? Color.Yellow : Color.Black);
                            if (Map.objs[i].Selected && Map.objs[i].IsEffectLandBridge())
                            {
                                bMap.drawRectangle(Map.objs[i].E_LB_Y / 2 * FactorNumber, Map.objs[i].E_LB_X / 2 * FactorNumber, FactorNumber, FactorNumber, flashNow ? Color.Red : Color.Pink, flashNow ? Color.Pink : Color.Black);
                            }
                        }
                        else //buildings
                        {
                            int angle = Map.objs[i].uangle;
                            BuildingSize state = BuildingSize.getBuildingSize(Map.objs[i].utype);
                            double width = state.width, height = state.height; if ((angle == 1) || (angle == 3)) { if (height != width) { double temp = height; height = width; width = temp; } }
                            bMap.drawRectangle(Map.objs[i].uy / 2 * FactorNumber, Map.objs[i].ux / 2 * FactorNumber, (int)(FactorNumber * width), (int)(FactorNumber * height), flashNow ? Map.objs[i].TribeColourFLASH : Map.objs[i].TribeColour, flashNow ? Color.White : Map.objs[i].Selected ? Color.Yellow : Color.Black);
                        }

                    }
                }
            }
            // The bitmap is handed to the picture box again so the changed squares appear on
            // screen.
            imgMap.Image = bMap.getBitmap();
        }

        /// <summary>
        /// Called when any game terrain has changed, refreshes this tile only
        /// </summary>
        /// <param name="x">Numeric position X within map</param>
        /// <param name="y">Numeric position Y within map</param>
        public void DrawTile(int x, int y)
        {
            DrawTile(x, y, false);
        }
        /// <summary>
        /// Called when any game terrain has changed, then refreshes this tile only
        /// </summary>
        /// <param name="x">Numeric position X within map</param>
        /// <param name="y">Numeric position Y within map</param>
        /// <param name="refresh">Should the drawn tile be refreshed on screen</param>
        public void DrawTile(int x, int y, bool refresh)
        {
            // Land tiles use whole map coordinates, one square of FactorNumber pixels each, so the
            // bitmap is 128 times FactorNumber wide.
            bMap.drawRectangle(x * FactorNumber, y * FactorNumber, FactorNumber, FactorNumber, MakeColour(Map.LandData[x, y]));
            if (refresh)
            { imgMap.Image = bMap.getBitmap(); }
        }
        public void DrawObjectSquare(int x, int y, Color tribe)
        {
            DrawObjectSquare(x, y, tribe, false);
        }
        public void DrawObjectSquare(int x, int y, Color tribe, bool refresh)
        {
            // Here the halving is done after scaling, x * FactorNumber / 2, which can round
            // differently from the halve-then-scale used elsewhere for odd coordinates.
            bMap.drawRectangle(x * FactorNumber / 2, y * FactorNumber / 2, (int)(FactorNumber * 1.5), (int)(FactorNumber * 1.5), tribe, Color.Black);
            if (refresh)
            { imgMap.Image = bMap.getBitmap(); }
        }
        public static Color PublicMakeColour(ushort land, TwoDeeDrawMode mode)
        {
            if (land > MaxHeight)
            {
                return InvalidLandHeight;
            }
            if (land == 0)
            {
                return (mode == TwoDeeDrawMode.LandOnly) ? NormalWaterColour : WaterColour;
            }
            // Height maps linearly onto green: land 512 gives 40 + 512 * 215 / 1024 = 147, land
            // 1024 gives 255. Heights above MaxHeight are caught first so G never passes 255.
            int R = red, B = baseBlue, G = baseGreen + ((land) * steps) / MaxHeight;
            switch (mode)
            {
                case TwoDeeDrawMode.LandOnly:
                    {
                        return Color.FromArgb(255, R, G, B);
                    }
                default:
                    {
                        return Color.FromArgb(255, G, G, G);
                    }
            }
        }
        /// <summary>
        /// private function to determine tile's colour from height 
        /// modify global factors baseGreen, baseBlue, steps, and red to provide this function with the correct colour variables
        /// </summary>
        private Color MakeColour(ushort land)
        {
            int R = red, G = 0, B = baseBlue;

            if (land == 0)
            {
                // In the overlay modes water is the light blue and land turns grey below, so
                // overlays stand out; only LandOnly uses the deeper blue.
                return (D_Mode == TwoDeeDrawMode.LandAndMarkers || D_Mode == TwoDeeDrawMode.LandAndObjects) ? WaterColour : NormalWaterColour;
            }
            else if (land > MaxHeight)
            {
                return InvalidLandHeight;
            }
            else
            {
                // Same scale as PublicMakeColour: land 256 gives 40 + 256 * 215 / 1024 = 93. The
                // zero and over-range checks above must stay first or water would be drawn as the
                // darkest land and large heights would overflow the colour channel.
                G = baseGreen + ((land) * steps) / MaxHeight;
            }
            switch (D_Mode)
            {
                case (TwoDeeDrawMode.LandOnly):
                    {
                        return Color.FromArgb(255, R, G, B);
                    }
                default:
                    {
                        return Color.FromArgb(255, G, G, G);
                    }
            }
        }
        /// <summary>
        /// Redraws onto the image these two areas, used when modifying two areas together.
        /// </summary>
        /// <param name="x1">Numeric position X within map</param>
        /// <param name="y1">Numeric position Y within map</param>
        /// <param name="x2">Numeric position X within map</param>
        /// <param name="y2">Numeric position Y within map</param>
        /// <param name="refresh">Should we refresh the whole image of this picture box</param>
        public void RepaintTwoAreas(int x1, int y1, int x2, int y2, bool refresh)
        {
            // The coordinates are passed through cLandEditing.mv before they index the land, while
            // the object and marker updates below use them unchanged.
            DrawTile(cLandEditing.mv(x1, 0), cLandEditing.mv(y1, 0), false);
            DrawTile(cLandEditing.mv(x2, 0), cLandEditing.mv(y2, 0), false);

            if (D_Mode == TwoDeeDrawMode.LandAndObjects)
            {
                UpdateObjects(x1, y1);
                UpdateObjects(x2, y2);
            }
            else if (D_Mode == TwoDeeDrawMode.LandAndMarkers)
            {
                UpdateObjects(x1, y1);
                UpdateObjects(x2, y2);
                UpdateMarkers(x1, y1);
                UpdateMarkers(x2, y2);
            }
            // In LandOnly mode there is nothing to overlay; only the tiles are refreshed.
            if (refresh)
			{
                imgMap.Image = bMap.getBitmap();
			}
        }
        /// <summary>
        /// Draws all the objects that occur in the region of drawing onto the picture box
        /// </summary>
        /// <param name="x">Numeric position X within map</param>
        /// <param name="y">Numeric position Y within map</param>
        private void UpdateObjects(int x, int y)
        {
            if (D_Mode == TwoDeeDrawMode.LandAndMarkers)
            {
                for (int i = 0; i < max_objects; i++)
                {
                    // Objects are drawn at (uy / 2, ux / 2), so those on tile (x, y) are redrawn.
                    if (!Map.objs[i].isEmpty() && Map.objs[i].uy / 2 == x && Map.objs[i].ux / 2 == y)
                    {
                        //create rectangle in drawing region for each object in the game
                        DrawObject(i, 0.25, 0.25);
                    }
                }
            }
            else
            {
                for (int i = 0; i < max_objects; i++)
                {
                    if (!Map.objs[i].isEmpty() && Map.objs[i].uy / 2 == x && Map.objs[i].ux / 2 == y)
                    {
                        //create rectangle in drawing region for each object in the game
                        DrawObject(i, 1, 1);
                    }
                }
            }

        }/// <summary>
        /// Draws all the markers that occur in the region of drawing onto the picture box
        /// </summary>
        /// <param name="x">Numeric position X within map</param>
        /// <param name="y">Numeric position Y within map</param>
        private void UpdateMarkers(int x, int y)
        {
            if (D_Mode == TwoDeeDrawMode.LandAndMarkers)
            {
                //draw markers
                for (int i = 0; i < max_markers; i++)
                {
                    // Markers are drawn at (y / 2, x / 2), so those on tile (x, y) are repainted; no
                    // marker drawn over this spot from another tile is.
                    if (Map.Header.MarkerList[i].y / 2 == x && Map.Header.MarkerList[i].x / 2 == y)
                    {
                        DrawMarker(i);
                    }
                }
            }
        }
        /// <summary>
        /// Draw an object unto the picture box at a prescribed index
        /// </summary>
        private void DrawObject(int index, double normal, double buildings)
        {
            if (buildings == 0) { buildings = 1; } if (normal == 0) { normal = 1; }
            // Below factor 6 the square is 1.5 tiles, or one tile at factor 5, as in DrawAllObjects.
            double size = FactorNumber == 5 ? 1.0 : 1.5;
            if (FactorNumber < 6)
            {
                bMap.drawRectangle(Map.objs[index].uy / 2 * FactorNumber, Map.objs[index].ux / 2 * FactorNumber, (int)(FactorNumber * size), (int)(FactorNumber * size), ModifyTransparency(normal, Map.objs[index].TribeColour), Map.objs[index].Selected ? ModifyTransparency(normal, Color.Yellow) : ModifyTransparency(normal, Color.Black));
                if (Map.objs[index].Selected && Map.objs[index].IsEffectLandBridge())
                {
                    bMap.drawRectangle(Map.objs[index].E_LB_Y / 2 * FactorNumber, Map.objs[index].E_LB_X / 2 * FactorNumber, (int)(FactorNumber * size), (int)(FactorNumber * size), ModifyTransparency(normal, Color.Pink), ModifyTransparency(normal, Color.Black));
                }
            }
            else if (Map.objs[index].ugroup != 2)
            {
                bMap.drawRectangle(Map.objs[index].uy / 2 * FactorNumber, Map.objs[index].ux / 2 * FactorNumber, (int)(FactorNumber * 0.9), (int)(FactorNumber * 0.9), ModifyTransparency(normal, Map.objs[index].TribeColour), Map.objs[index].Selected ? ModifyTransparency(normal, Color.Yellow) : ModifyTransparency(normal, Color.Black));
                if (Map.objs[index].Selected && Map.objs[index].IsEffectLandBridge())
                {
                    bMap.drawRectangle(Map.objs[index].E_LB_Y / 2 * FactorNumber, Map.objs[index].E_LB_X / 2 * FactorNumber, FactorNumber, FactorNumber, ModifyTransparency(normal, Color.Pink), ModifyTransparency(normal, Color.Black));
                }
            }
            else //buildings
            {
                int angle = Map.objs[index].uangle;
                BuildingSize state = BuildingSize.getBuildingSize(Map.objs[index].utype);
                double width = state.width, height = state.height; if ((angle == 1) || (angle == 3)) { if (height != width) { double temp = height; height = width; width = temp; } }
                bMap.drawRectangle(Map.objs[index].uy / 2 * FactorNumber, Map.objs[index].ux / 2 * FactorNumber, (int)(FactorNumber * width), (int)(FactorNumber * height), ModifyTransparency(buildings, Map.objs[index].TribeColour), Map.objs[index].Selected ? ModifyTransparency(buildings, Color.Yellow) : ModifyTransparency(buildings, Color.Black));
            }
        }
        /// <summary>
        /// Draws a marker unto the picture box at a prescribed index
        /// </summary>
        private void DrawMarker(int index)
        {
            Marker M = Map.HDRData.GetMarker(index);
            if (FactorNumber > 4)
            {
                bMap.drawRectangle(M.y / 2 * FactorNumber, M.x / 2 * FactorNumber, (int)(FactorNumber * 0.9), (int)(FactorNumber * 0.9), M.Selected ? Color.Yellow : Color.Red, Color.Black);
            }
            else
            {
                bMap.drawRectangle(M.y / 2 * FactorNumber, M.x / 2 * FactorNumber, (int)(FactorNumber * 0.9), (int)(FactorNumber * 0.9), M.Selected ? Color.Yellow : Color.Red);
            }
        }
        #region interface
        /// <summary>
        /// Get image of 2d Map
        /// </summary>
        public cByteArrayPicture Bitmap
        {
            get { return bMap; }
        }

        /// <summary>
        /// Set the land to be used by this Map2d object
        /// </summary>
        public void SetLandData(ref cMapManager Manager)
        {
            Map = Manager;
            Set = true;
        }
        public bool IsLandSet()
        {
            return Set;
        }
        bool Set = false;
        #endregion

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing is cancelled so the window is only hidden and can be shown again; HideEvent
            // must have a subscriber or the call throws.
            e.Cancel = true; //override close event
            HideEvent();
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                // This message is handled here to open the Hide menu, and it is not passed on to
                // the base handler.
                case WMTaskbarRClick:
                    {
                        // The menu is placed at the cursor measured from the form's top left
                        // corner.
                        int x = Cursor.Position.X - Location.X;
                        int y = Cursor.Position.Y - Location.Y;
                        Point point = new Point(x, y);
                        taskBar.Show(this, point);
                        break;
                    }   
                default:
                    {
                        base.WndProc(ref m);
                        break;
                    }
            }
        }

        private void hideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HideEvent();
        }

        #region mouse events
        /// <summary>
        /// private function to call the OnImgMouseDown sub from the containing form in the appropriate way
        /// </summary>
        private void iMouseDownEvent(object sender, MouseEventArgs e)
        {
            // The position is read from Cursor.Position converted into picture box coordinates,
            // not taken from the event arguments.
            OnImgMouseDown(e.Button, new cDmkpPoint(imgMap.PointToClient(Cursor.Position), DisplayMode, CoordinatesMode.Windows));
        }
        /// <summary>
        /// private function to call the OnImgMouseMove sub from the containing form in the appropriate way
        /// </summary>
        private void iMouseMoveEvent(object sender, MouseEventArgs e)
        {
            cDmkpPoint p = new cDmkpPoint(imgMap.PointToClient(Cursor.Position),DisplayMode,CoordinatesMode.Windows);
            // Moves are only reported while the point converts to a map square inside the 128 by
            // 128 grid, so dragging off the edge goes silent.
            if (inBounds(cDmkpPoint.WinToPop(p.X,p.Y,DisplayMode)))
            {
                OnImgMouseMove(p, DisplayMode);
            }
        }
        /// <summary>
        /// private function to call the OnImgMouseUp sub from the containing form in the appropriate way
        /// </summary>
        private void iMouseUpEvent(object sender, MouseEventArgs e)
        {
            OnImgMouseUp(e.Button, new cDmkpPoint(imgMap.PointToClient(Cursor.Position), DisplayMode, CoordinatesMode.Windows));
        }
        /// <summary>
        /// Checks a "screen map coordinate" to ensure that it falls within the constraints of the 2d map
        /// </summary>
        private bool inBounds(cDmkpPoint imgMapCoord)
        {
            int x = imgMapCoord.X, y = imgMapCoord.Y;
            // Valid map coordinates run from 0 to 127 on both axes.
            if (x < frm2DMapView.PopMapW_H && x >= 0 && y < frm2DMapView.PopMapW_H && y >= 0)
            {
                return true;
            } return false;
        }
        #endregion
        public object IIF(bool expression,  object ifTrue, object ifFalse)
        {
            return (expression ? ifTrue : ifFalse);
        }

        private void Map2dViewLoad(object sender, EventArgs e)
        {
            this.FlashTimer.Interval = FlashInterval;
            this.FlashTimer.Tick += new EventHandler(this.FlashTimer_Tick);
            // The flash timer only starts when the form first loads; the interval set by
            // Flash_Interval before that is applied here.
            this.FlashTimer.Enabled = true;
        }
        /// <summary>
        /// Behaviour for the flash object timer
        /// </summary>
        private void FlashTimer_Tick(object sender, EventArgs e)
        {
            // LandOnly draws no markers or objects, so there is nothing to flash.
            if (D_Mode == TwoDeeDrawMode.LandOnly) { return; }

            if (FlashSelected)
            {
                // The phase flips before drawing, so successive ticks alternate between the flash
                // and the normal look.
                flashNow = !flashNow;
                FlashObject();
            }
        }

    }
}
