/*
 * Draws the map's height grid as a coloured 3D surface with Direct3D inside a ctlDXView control.
 * The constructor creates the device and camera, copies the 128 by 128 Land heights into a vertex
 * buffer, builds an index list of two triangles per cell, and then draws the first frame. After
 * that, paint, resize, map replacement and the camera methods all redraw by calling DrawAll, which
 * uses the shared device, buffers and camera fields. The device must exist before the buffers or
 * the camera can be set up, which fixes the order of calls in InitialiseDevice.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Drawing;
using System.Windows.Forms;

namespace Populous_IDE.ThreeDeeView
{
    public class cPopulous3DRenderer
    {
        private const int TileWidth = 10;
        private const double PI = Math.PI;
        /// <summary>
        /// One tenth of π, so 36 steps make a full turn.
        /// </summary>
        private const float RotationStep = (float)(PI / 18);

        Microsoft.DirectX.Direct3D.Device device;
        /// <summary>
        /// These three vectors are combined into the view matrix in DefineCamera and in the rotate
        /// methods.
        /// </summary>
        Vector3 CameraTarget = new Vector3(100, 100, 10);
        Vector3 CameraLocation = new Vector3(0, 0, 100);
        Vector3 UpVector = new Vector3(0, 1, 0);
        private cMapManager Map;
        private ctlDXView renderTarget;
        int Width, Height;
        /// <summary>
        /// Angle in radians about the Y axis. It is applied on top of the look-at view.
        /// </summary>
        float CameraAngle;
        int xOffset;
        int yOffset;

        /// <summary>
        /// One vertex per land cell, stored at index x + y * 128.
        /// </summary>
        CustomVertex.PositionColored[] VertexArray;
        VertexBuffer VB;
        /// <summary>
        /// Six indices per cell, forming two triangles.
        /// </summary>
        int[] IndexArray;
        IndexBuffer IB;
        ushort[,] Land;

        public cPopulous3DRenderer(ctlDXView control, cMapManager Manager)
        {
            // The control's current size is read here so that the first projection matrix has the
            // right aspect ratio.
            control.Resize += new EventHandler(ctlDXView_Resize);
            Width = control.Width;
            Height = control.Height;
            renderTarget = control;
            Map = Manager;
            InitialiseDevice(control);
            DrawAll();
        }

        void ctlDXView_Resize(object sender, EventArgs e)
        {
            // The projection is rebuilt so that the aspect ratio follows the new control size.
            Width = renderTarget.Width;
            Height = renderTarget.Height;
            DefineCamera();
            DrawAll();
        }

        /// <summary>
        /// The vertices are rebuilt from the new map and drawn.
        /// </summary>
        public void SetManager(cMapManager Manager)
        {
            Map = Manager;
            InitialiseVertices();
            DrawAll();
        }

        private void InitialiseDevice(ctlDXView control)
        {

            //create our device and camera
            PresentParameters presentParams = new PresentParameters();
            presentParams.Windowed = true;

            presentParams.SwapEffect = SwapEffect.Discard;
            // A 16-bit depth buffer makes nearer terrain hide the terrain behind it.
            presentParams.EnableAutoDepthStencil = true;
            presentParams.AutoDepthStencilFormat = DepthFormat.D16;

            device = new Microsoft.DirectX.Direct3D.Device(0, DeviceType.Hardware, control, CreateFlags.SoftwareVertexProcessing, presentParams);


            // With lighting off, the vertex diffuse colours are shown as they are. With culling
            // off, triangles are drawn whatever their winding.
            device.RenderState.Lighting = false;
            device.RenderState.CullMode = Cull.None;
            device.VertexFormat = VertexFormats.Position | VertexFormats.Diffuse;
            DefineCamera();

            InitialiseVertices();
            InitialiseIndexBuffer();

            control.Paint += new PaintEventHandler(control_Paint);
        }

        private void DefineCamera()
        {
            // 45-degree field of view, with near plane 1 and far plane 500.
            device.Transform.Projection = Matrix.PerspectiveFovLH((float)(.25f * PI), (float)Width / Height, 1f, 500f);
            device.Transform.View = Matrix.LookAtLH(CameraLocation, CameraTarget, UpVector);
        }
        public void DrawAll()
        {
            device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.DarkSlateBlue, 1.0f, 0);
            device.BeginScene();
            device.DrawUserPrimitives(PrimitiveType.TriangleStrip, 4, VertexArray);
            device.SetStreamSource(0, VB,0);
            device.Indices = IB;
            // 128*128 vertices. The primitive count is 128*128*6/3 = 32768 triangles.
            device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, 128 * 128, 0,(IndexArray.Length/3));
            device.EndScene();
            device.Present();
        }

        private void InitialiseVertices()
        {
            int size = 128;
            VB = new VertexBuffer(typeof(CustomVertex.PositionColored), size * size, device, Usage.Dynamic | Usage.WriteOnly, VertexFormats.Diffuse | VertexFormats.Transformed, Pool.Default);
            VertexArray = new CustomVertex.PositionColored[size * size];

            for (int i = 0; i < size; i++)
                {
                    for (int j = 0; j < size; j++)
                    {
                        // Grid column i becomes X, grid row j becomes Z, and the height becomes Y.
                        // For example, cell (3,2) is stored at index 3 + 2*128 = 259. Map.Land
                        // must be at least 128 by 128.
                        VertexArray[i+j*size].Position = new Vector3(i,Map.Land[i, j], j);
                        // The colour comes from the 2D view's land-only colouring, so both views
                        // shade heights the same way.
                        VertexArray[i+j*size].Color = frm2DMapView.PublicMakeColour(Map.Land[i, j],TwoDeeDrawMode.LandOnly).ToArgb();              
                    }
                    
                }
             VB.SetData(VertexArray, 0, LockFlags.None);
        }

        private void InitialiseIndexBuffer()
        {
            int size = 128;
            IB = new IndexBuffer(typeof(int), size * size *6, device,Usage.WriteOnly,Pool.Default);
            IndexArray = new int[size * size * 6];

            // The loops stop one short of the edge because each cell also uses its x+1 and y+1
            // neighbours. For cell (0,0), slots 0 to 5 hold 129, 1, 0, 129, 0, 128.
            for (int x = 0; x < size - 1; x++)
            {
                for (int y = 0; y < size - 1; y++)
                {
                    IndexArray[(x + y * size) * 6] = (x + 1) + (y + 1) * size;
                    IndexArray[((x + y * size) * 6) + 1] = (x + 1) + ((y) * size);
                    IndexArray[((x + y * size) * 6) + 2] = (x+y*size);
                    IndexArray[((x + y * size) * 6) + 3] = x + 1 + (y + 1) * size;
                    IndexArray[((x + y * size) * 6) + 4] = x + y * size;
                    IndexArray[((x + y * size) * 6) + 5] = x + (y + 1) * size;
                }
            }
            IB.SetData(IndexArray, 0, LockFlags.None);
            
        }

        public void MoveCamera(float x, float y, float z)
        {
            // Only the stored location changes. It takes effect the next time the view matrix is
            // built in DefineCamera or in a rotate method.
            CameraLocation.X += x;
            CameraLocation.Y += y;
            CameraLocation.Z += z;
            DrawAll();
        }

        public void RotateCameraLeft()
        {
            CameraAngle = CameraAngle - RotationStep;
            while (CameraAngle < (Math.PI*2))
            { 
                CameraAngle = CameraAngle + (float)(PI*2);
            }
            // The rotation about the world Y axis comes before the look-at matrix, so the scene
            // turns about its origin before it is viewed.
            device.Transform.View = Matrix.RotationY(CameraAngle) * Matrix.LookAtLH(CameraLocation, CameraTarget, UpVector);
            DrawAll();
        }

        public void RotateCameraRight()
        {
            CameraAngle = CameraAngle + RotationStep;
            // Full turns are removed, so for example 2π + π/18 becomes π/18.
            while (CameraAngle > (Math.PI*2))
            { 
                CameraAngle = CameraAngle - (float)(PI*2);
            }
            device.Transform.View = Matrix.RotationY(CameraAngle) * Matrix.LookAtLH(CameraLocation, CameraTarget, UpVector);
            DrawAll();
        }

        void control_Paint(object sender, PaintEventArgs e)
        {
            // Every paint redraws the whole scene.
            DrawAll();
        }
        private int mv( int v, int n)
        { return cLandEditing.mv(v,n); }

        private double Sin( double angle)
        { return System.Math.Sin(angle); }
        
        private double Cos( double angle)
        { return System.Math.Cos(angle); }


    }
}
