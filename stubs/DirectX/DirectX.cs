// Stand-in for Managed DirectX (Microsoft.DirectX and Microsoft.DirectX.Direct3D), the Windows renderer the
// 3D map view draws through; it is not rebuilt here. It has only the members the view calls. It draws
// nothing: the device keeps what it is handed (buffer contents, transforms, the last draw's counts) so the
// renderer's work can be read, and the matrix functions compute the usual left-handed matrices.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX
{
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Subtract(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public static Vector3 Normalize(Vector3 a)
        {
            float length = (float)Math.Sqrt(Dot(a, a));
            return new Vector3(a.X / length, a.Y / length, a.Z / length);
        }
    }

    /// <summary>A 4x4 row-major matrix, as Direct3D uses (row vectors times the matrix)</summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public static Matrix PerspectiveFovLH(float fieldOfViewY, float aspectRatio, float znearPlane, float zfarPlane)
        {
            float yScale = (float)(1 / Math.Tan(fieldOfViewY / 2));
            Matrix m = new Matrix();
            m.M11 = yScale / aspectRatio;
            m.M22 = yScale;
            m.M33 = zfarPlane / (zfarPlane - znearPlane);
            m.M34 = 1;
            m.M43 = -znearPlane * zfarPlane / (zfarPlane - znearPlane);
            return m;
        }

        public static Matrix LookAtLH(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            Vector3 zaxis = Vector3.Normalize(Vector3.Subtract(cameraTarget, cameraPosition));
            Vector3 xaxis = Vector3.Normalize(Vector3.Cross(cameraUpVector, zaxis));
            Vector3 yaxis = Vector3.Cross(zaxis, xaxis);
            Matrix m = new Matrix();
            m.M11 = xaxis.X; m.M12 = yaxis.X; m.M13 = zaxis.X;
            m.M21 = xaxis.Y; m.M22 = yaxis.Y; m.M23 = zaxis.Y;
            m.M31 = xaxis.Z; m.M32 = yaxis.Z; m.M33 = zaxis.Z;
            m.M41 = -Vector3.Dot(xaxis, cameraPosition);
            m.M42 = -Vector3.Dot(yaxis, cameraPosition);
            m.M43 = -Vector3.Dot(zaxis, cameraPosition);
            m.M44 = 1;
            return m;
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            float[] x = a.Rows(), y = b.Rows(), r = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i * 4 + j] += x[i * 4 + k] * y[k * 4 + j];
            return new Matrix
            {
                M11 = r[0], M12 = r[1], M13 = r[2], M14 = r[3], M21 = r[4], M22 = r[5], M23 = r[6], M24 = r[7],
                M31 = r[8], M32 = r[9], M33 = r[10], M34 = r[11], M41 = r[12], M42 = r[13], M43 = r[14], M44 = r[15]
            };
        }

        private float[] Rows()
        {
            return new[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        }

        public static Matrix RotationY(float angle)
        {
            Matrix m = new Matrix();
            m.M11 = (float)Math.Cos(angle); m.M13 = -(float)Math.Sin(angle);
            m.M22 = 1;
            m.M31 = (float)Math.Sin(angle); m.M33 = (float)Math.Cos(angle);
            m.M44 = 1;
            return m;
        }
    }
}

namespace Microsoft.DirectX.Direct3D
{
    public enum DeviceType { Hardware = 1, Reference = 2, Software = 3 }
    public enum SwapEffect { Discard = 1, Flip = 2, Copy = 3 }
    public enum Cull { None = 1, Clockwise = 2, CounterClockwise = 3 }
    public enum PrimitiveType { PointList = 1, LineList = 2, LineStrip = 3, TriangleList = 4, TriangleStrip = 5, TriangleFan = 6 }
    public enum Pool { Default = 0, Managed = 1, SystemMemory = 2 }
    public enum LockFlags { None = 0 }
    [Flags] public enum CreateFlags { SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40 }
    [Flags] public enum ClearFlags { Target = 1, ZBuffer = 2, Stencil = 4 }
    public enum DepthFormat { Unknown = 0, D16 = 80 }
    [Flags] public enum Usage { None = 0, WriteOnly = 8, Dynamic = 0x200 }
    [Flags] public enum VertexFormats { None = 0, Position = 2, Transformed = 4, Diffuse = 0x40 }

    public class PresentParameters
    {
        public bool Windowed;
        public SwapEffect SwapEffect;
        public bool EnableAutoDepthStencil;
        public DepthFormat AutoDepthStencilFormat;
    }

    public class RenderStates
    {
        public bool Lighting = true;
        public Cull CullMode = Cull.CounterClockwise;
    }

    public class Transforms
    {
        public Matrix Projection;
        public Matrix View;
    }

    public class CustomVertex
    {
        public struct PositionColored
        {
            public Vector3 Position;
            public int Color;
        }
    }

    public class VertexBuffer
    {
        public readonly Type VertexType;
        public readonly int NumberVertices;
        public object Data;

        /// <summary>
        /// No buffer memory is allocated, and the device, usage, format and pool are ignored.
        /// SetData keeps the object reference it is handed, where Direct3D copies the data into the
        /// locked buffer.
        /// </summary>
        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            VertexType = typeVertexType;
            NumberVertices = numVerts;
        }

        public void SetData(object data, int lockAtOffset, LockFlags flags)
        {
            Data = data;
        }
    }

    public class IndexBuffer
    {
        public readonly int NumberIndices;
        public object Data;

        public IndexBuffer(Type typeIndexType, int numberIndices, Device device, Usage usage, Pool pool)
        {
            NumberIndices = numberIndices;
        }

        public void SetData(object data, int lockAtOffset, LockFlags flags)
        {
            Data = data;
        }
    }

    /// <summary>Keeps what it is handed; draws nothing</summary>
    public class Device
    {
        public readonly Control RenderWindow;
        public readonly PresentParameters PresentationParameters;
        public readonly RenderStates RenderState = new RenderStates();
        public readonly Transforms Transform = new Transforms();
        public VertexFormats VertexFormat;
        public IndexBuffer Indices;
        public VertexBuffer StreamSource;
        public Color ClearColor;
        public ClearFlags ClearedBuffers;
        public bool InScene;
        public int Presents;
        public PrimitiveType LastPrimitiveType;
        public int LastNumberVertices;
        public int LastPrimitiveCount;

        /// <summary>
        /// The adapter, device type and behaviour flags are ignored and only the first presentation
        /// parameters are kept; unlike Direct3D, no device is created for the window.
        /// </summary>
        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
        {
            RenderWindow = renderWindow;
            PresentationParameters = presentationParameters[0];
        }

        /// <summary>
        /// Only records the flags and colour; nothing is cleared, whereas Direct3D fills the chosen
        /// buffers.
        /// </summary>
        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
        {
            ClearColor = color;
            ClearedBuffers = flags;
        }

        public void BeginScene()
        {
            InScene = true;
        }

        /// <summary>
        /// Records the type and count only; the vertex data is ignored and nothing is drawn.
        /// </summary>
        public void DrawUserPrimitives(PrimitiveType primitiveType, int primitiveCount, object vertexStreamZeroData)
        {
            LastPrimitiveType = primitiveType;
            LastPrimitiveCount = primitiveCount;
        }

        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes)
        {
            StreamSource = streamData;
        }

        /// <summary>
        /// Like DrawUserPrimitives here, it only records its arguments, where Direct3D would draw
        /// the indexed primitives.
        /// </summary>
        public void DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertex, int minVertexIndex, int numVertices, int startIndex, int primCount)
        {
            LastPrimitiveType = primitiveType;
            LastNumberVertices = numVertices;
            LastPrimitiveCount = primCount;
        }

        public void EndScene()
        {
            InScene = false;
        }

        /// <summary>
        /// Only counts calls; Direct3D shows the back buffer in the render window.
        /// </summary>
        public void Present()
        {
            Presents++;
        }
    }
}
