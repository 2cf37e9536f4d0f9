/*
 * Opens the 3D map window on a 128×128 height map and inspects the Direct3D device held by its
 * renderer, using reflection to reach private fields. It checks the vertex and index data and the
 * draw call, and that the depth buffer is enabled and cleared. It then checks that the rotate
 * buttons change the view transform and present a frame, and that a new map handed to the renderer
 * replaces the vertex heights. A second window, shown modally, checks that a real Left key press
 * arriving through the window's message loop also turns the view.
 */
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;
using Populous_IDE;
using Populous_IDE.ThreeDeeView;
using Xunit;

namespace Tests
{
    public class ThreeDeeViewTests
    {
        private static T Private<T>(object o, string name)
        {
            // The field is looked up by name among non-public instance fields of the object's
            // runtime type.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void RendererHandsTheDeviceOneVertexPerCellAndTheQuadIndices()
        {
            cMapManager map = new cMapManager();
            for (int i = 0; i < 128; i++)
                for (int j = 0; j < 128; j++)
                    map.LandData[i, j] = (ushort)((i * 7 + j * 3) % 1025);

            using (frm3DMapView view = new frm3DMapView(map))
            {
                view.Show();
                cPopulous3DRenderer renderer = Private<cPopulous3DRenderer>(view, "Renderer");
                Device device = Private<Device>(renderer, "device");

                CustomVertex.PositionColored[] vertices = (CustomVertex.PositionColored[])device.StreamSource.Data;
                Assert.Equal(128 * 128, vertices.Length);
                // Vertices are stored row by row, with index x + z*128; the vertex at x=5, z=90
                // sits at index 11525 and has the height of LandData[5,90] as its Y.
                CustomVertex.PositionColored v = vertices[5 + 90 * 128];
                Assert.Equal(new float[] { 5, map.LandData[5, 90], 90 }, new[] { v.Position.X, v.Position.Y, v.Position.Z });
                Assert.Equal(frm2DMapView.PublicMakeColour(map.LandData[5, 90], TwoDeeDrawMode.LandOnly).ToArgb(), v.Color);

                int[] indices = (int[])device.Indices.Data;
                // Each cell has six indices; cell (2,1) has base 130, so its triangles are
                // (130+129, 131, 130) and (259, 130, 130+128).
                Assert.Equal(new[] { 259, 131, 130, 259, 130, 258 }, indices.Skip((2 + 1 * 128) * 6).Take(6));
                // Only 127×127 cells have any non-zero index; cells in the last column or row have
                // no neighbour beyond the edge and keep all-zero indices.
                Assert.Equal(127 * 127, Enumerable.Range(0, 128 * 128).Count(q => indices.Skip(q * 6).Take(6).Any(k => k != 0)));
                Assert.Equal(PrimitiveType.TriangleList, device.LastPrimitiveType);
                // The draw covers all 128×128 cells at two triangles each, 32768 triangles,
                // counting the all-zero ones of the edge cells.
                Assert.Equal(128 * 128 * 6 / 3, device.LastPrimitiveCount);

                Assert.True(device.PresentationParameters.EnableAutoDepthStencil);
                Assert.Equal(ClearFlags.Target | ClearFlags.ZBuffer, device.ClearedBuffers);

                // a turn left changes the view; a turn right brings back the camera's own view
                int presents = device.Presents;
                // Comparisons allow an error of three decimal places, because the matrices are
                // floats that have been rebuilt by trigonometry.
                Microsoft.DirectX.Matrix start = device.Transform.View;
                ScreenUser.Button(view, "RotateLeft").PerformClick();
                Assert.NotEqual(start.M11, device.Transform.View.M11, 3);
                ScreenUser.Button(view, "RotateRight").PerformClick();
                // Each of the two clicks presents exactly one frame.
                Assert.Equal(presents + 2, device.Presents);
                Assert.Equal(start.M11, device.Transform.View.M11, 3);
                Assert.Equal(start.M43, device.Transform.View.M43, 3);

                // another map's land is shown once it is handed over
                cMapManager other = new cMapManager();
                other.LandData[5, 90] = 777;
                renderer.SetManager(other);
                // Reading StreamSource again returns the data set by SetManager, whose height 777
                // is now at the same vertex.
                Assert.Equal(777f, ((CustomVertex.PositionColored[])device.StreamSource.Data)[5 + 90 * 128].Position.Y);
            }

            // the Left key pressed on the view, handled by the window's own message loop, turns it too
            using (frm3DMapView keyed = new frm3DMapView(map))
            using (ScreenUser user = new ScreenUser(f =>
                {
                    // xdotool focuses the visible window whose title is exactly frm3DMapView and
                    // sends a Left key through the desktop, not through a direct call.
                    Process.Start("xdotool", "search --onlyvisible --name ^frm3DMapView$ windowfocus --sync key Left");
                    // This Windows Forms timer ticks on the UI thread inside the modal loop and
                    // closes the dialog after two seconds, so ShowDialog returns.
                    Timer wait = new Timer { Interval = 2000 };
                    wait.Tick += delegate { wait.Stop(); f.Close(); };
                    wait.Start();
                }))
            {
                Device device = Private<Device>(Private<cPopulous3DRenderer>(keyed, "Renderer"), "device");
                Microsoft.DirectX.Matrix start = device.Transform.View;
                keyed.ShowDialog();
                Assert.NotEqual(start.M11, device.Transform.View.M11, 3);
            }
        }
    }
}
