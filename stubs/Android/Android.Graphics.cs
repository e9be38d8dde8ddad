// Stand-in for Mono.Android's Android.Graphics: colours, bitmaps that keep their pixels (PNG written and read), canvas copies bitmaps but draws no text.
using System;
using System.IO;
using System.IO.Compression;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public Color(int r, int g, int b, int a)
        {
            _argb = ((a & 0xFF) << 24) | ((r & 0xFF) << 16) | ((g & 0xFF) << 8) | (b & 0xFF);
        }

        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public byte A => (byte)((_argb >> 24) & 0xFF);

        public byte R => (byte)((_argb >> 16) & 0xFF);

        public byte G => (byte)((_argb >> 8) & 0xFF);

        public byte B => (byte)(_argb & 0xFF);

        public static Color Black => new Color(0, 0, 0);

        public static Color White => new Color(255, 255, 255);

        public static Color Transparent => new Color(0, 0, 0, 0);

        public int ToArgb() => _argb;

        public static implicit operator int(Color color) => color._argb;

        public static bool operator ==(Color left, Color right) => left._argb == right._argb;

        public static bool operator !=(Color left, Color right) => left._argb != right._argb;

        public override bool Equals(object obj) => obj is Color other && other._argb == _argb;

        public override int GetHashCode() => _argb;

        public override string ToString() => "#" + ((uint)_argb).ToString("X8");
    }

    public class Point : Java.Lang.Object
    {
        public int X;
        public int Y;

        public Point()
        {
        }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        FilterBitmap = 2
    }

    public class Paint : Java.Lang.Object
    {
        public Paint()
        {
        }

        public Paint(PaintFlags flags)
        {
            Flags = flags;
        }

        public PaintFlags Flags { get; set; }

        public Color Color { get; set; } = Color.Black;

        public float TextSize { get; set; } = 12f;
    }

    public class Matrix : Java.Lang.Object
    {
        public float ScaleX { get; private set; } = 1f;

        public float ScaleY { get; private set; } = 1f;

        public float PivotX { get; private set; }

        public float PivotY { get; private set; }

        public void SetScale(float sx, float sy, float px, float py)
        {
            ScaleX = sx;
            ScaleY = sy;
            PivotX = px;
            PivotY = py;
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        private readonly int[] _pixels;

        private Bitmap(int width, int height, Config config)
        {
            Width = width;
            Height = height;
            BitmapConfig = config;
            _pixels = new int[Math.Max(0, width * height)];
        }

        public int Width { get; }

        public int Height { get; }

        public Config BitmapConfig { get; }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0)
            {
                throw new ArgumentException("width and height must be > 0");
            }

            return new Bitmap(width, height, config);
        }

        /// <summary>
        /// Coordinates are not range-checked here: an x past the width reads into the next row, and
        /// only an index outside the whole array throws IndexOutOfRangeException, whereas Android
        /// throws IllegalArgumentException for any out-of-bounds x or y.
        /// </summary>
        public int GetPixel(int x, int y) => _pixels[(y * Width) + x];

        public void SetPixel(int x, int y, int color) => _pixels[(y * Width) + x] = color;

        public void SetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            for (var row = 0; row < height; row++)
            {
                Array.Copy(pixels, offset + (row * stride), _pixels, ((y + row) * Width) + x, width);
            }
        }

        /// <summary>Writes the pixels as a PNG (the only format written here; others are written as PNG too).</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            // The quality argument is ignored here, whereas Android applies it when writing JPEG
            // or WEBP.
            Png.Write(this, stream);
            return true;
        }

        /// <summary>
        /// Empty in this stub: the pixels stay usable after Recycle, whereas Android frees them and
        /// later pixel access on a recycled bitmap throws.
        /// </summary>
        public void Recycle()
        {
        }

        public sealed class Config
        {
            public static readonly Config Argb8888 = new Config("ARGB_8888");

            private readonly string _name;

            private Config(string name)
            {
                _name = name;
            }

            public override string ToString() => _name;
        }

        public sealed class CompressFormat
        {
            public static readonly CompressFormat Jpeg = new CompressFormat("JPEG");
            public static readonly CompressFormat Png = new CompressFormat("PNG");

            private readonly string _name;

            private CompressFormat(string name)
            {
                _name = name;
            }

            public override string ToString() => _name;
        }

        internal int[] Pixels => _pixels;
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }

            public int InSampleSize { get; set; } = 1;

            public int OutWidth { get; set; }

            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            return Decode(data, offset, length, null);
        }

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            if (!File.Exists(pathName))
            {
                return null;
            }

            var data = File.ReadAllBytes(pathName);
            return Decode(data, 0, data.Length, opts);
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            return DecodeStream(stream, null, null);
        }

        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts)
        {
            if (stream == null)
            {
                return null;
            }

            var memory = new MemoryStream();
            stream.CopyTo(memory);
            var data = memory.ToArray();
            return Decode(data, 0, data.Length, opts);
        }

        /// <summary>PNG is decoded to pixels; for JPEG only the size is read (its pixels stay blank); other data is not an image (null).</summary>
        private static Bitmap Decode(byte[] data, int offset, int length, Options opts)
        {
            var bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            if (!Png.TryReadSize(bytes, out var width, out var height) && !Jpeg.TryReadSize(bytes, out width, out height))
            {
                return null;
            }

            if (opts != null)
            {
                opts.OutWidth = width;
                // This stub always reports the unscaled size and leaves both fields untouched when
                // decoding fails, whereas Android reports the sampled size on a full decode and
                // sets -1 on failure.
                opts.OutHeight = height;
                if (opts.InJustDecodeBounds)
                {
                    return null;
                }
            }

            var full = Png.TryReadSize(bytes, out _, out _) ? Png.Read(bytes) : Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            // The sample size is used as given; for example, 3 keeps every third pixel, whereas
            // Android rounds it down to a power of two (3 becomes 2).
            var sample = Math.Max(1, opts?.InSampleSize ?? 1);
            if (full == null || sample == 1)
            {
                return full;
            }

            var sampled = Bitmap.CreateBitmap(Math.Max(1, width / sample), Math.Max(1, height / sample), Bitmap.Config.Argb8888);
            for (var y = 0; y < sampled.Height; y++)
            {
                for (var x = 0; x < sampled.Width; x++)
                {
                    sampled.SetPixel(x, y, full.GetPixel(x * sample, y * sample));
                }
            }

            return sampled;
        }
    }

    public class Rect : Java.Lang.Object
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    public class Canvas : Java.Lang.Object
    {
        private readonly Bitmap _bitmap;

        public Canvas(Bitmap bitmap)
        {
            _bitmap = bitmap;
        }

        public int Width => _bitmap.Width;

        public int Height => _bitmap.Height;

        public Matrix Matrix { get; set; } = new Matrix();

        /// <summary>Copies the bitmap's pixels in, scaled by the canvas matrix.</summary>
        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
            if (ReferenceEquals(bitmap, _bitmap) && Matrix.ScaleX == 1f && Matrix.ScaleY == 1f && left == 0 && top == 0)
            {
                return;
            }

            var source = (int[])bitmap.Pixels.Clone();
            // Only ScaleX and ScaleY are used: the pivot is ignored and scaling starts from the
            // bitmap's top-left corner, unlike Android's full matrix transform.
            var width = (int)(bitmap.Width * Matrix.ScaleX);
            var height = (int)(bitmap.Height * Matrix.ScaleY);
            for (var y = 0; y < height; y++)
            {
                var targetY = y + (int)top;
                if (targetY < 0 || targetY >= _bitmap.Height)
                {
                    continue;
                }

                for (var x = 0; x < width; x++)
                {
                    var targetX = x + (int)left;
                    if (targetX < 0 || targetX >= _bitmap.Width)
                    {
                        continue;
                    }

                    var sourceX = Math.Min(bitmap.Width - 1, (int)(x / Matrix.ScaleX));
                    var sourceY = Math.Min(bitmap.Height - 1, (int)(y / Matrix.ScaleY));
                    // Pixels overwrite the target as they are, with no alpha blending, and the
                    // paint is ignored, whereas Android composites source-over by default.
                    _bitmap.SetPixel(targetX, targetY, source[(sourceY * bitmap.Width) + sourceX]);
                }
            }
        }

        /// <summary>No fonts are there: text is not drawn.</summary>
        public void DrawText(string text, float x, float y, Paint paint)
        {
        }
    }

    internal static class Png
    {
        private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static uint[] _crcTable;

        public static void Write(Bitmap bitmap, Stream stream)
        {
            stream.Write(Signature, 0, Signature.Length);
            var header = new byte[13];
            WriteInt(header, 0, bitmap.Width);
            WriteInt(header, 4, bitmap.Height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(stream, "IHDR", header);

            var raw = new MemoryStream();
            using (var zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + (bitmap.Width * 4)];
                for (var y = 0; y < bitmap.Height; y++)
                {
                    for (var x = 0; x < bitmap.Width; x++)
                    {
                        var argb = bitmap.Pixels[(y * bitmap.Width) + x];
                        var i = 1 + (x * 4);
                        row[i] = (byte)(argb >> 16);
                        row[i + 1] = (byte)(argb >> 8);
                        row[i + 2] = (byte)argb;
                        row[i + 3] = (byte)(argb >> 24);
                    }

                    zlib.Write(row, 0, row.Length);
                }
            }

            WriteChunk(stream, "IDAT", raw.ToArray());
            WriteChunk(stream, "IEND", new byte[0]);
        }

        public static bool TryReadSize(byte[] data, out int width, out int height)
        {
            width = height = 0;
            if (data.Length < 24)
            {
                return false;
            }

            for (var i = 0; i < Signature.Length; i++)
            {
                if (data[i] != Signature[i])
                {
                    return false;
                }
            }

            width = ReadInt(data, 16);
            height = ReadInt(data, 20);
            return true;
        }

        /// <summary>Reads 8-bit RGB / RGBA, non-interlaced PNGs; others keep their size with blank pixels.</summary>
        public static Bitmap Read(byte[] data)
        {
            TryReadSize(data, out var width, out var height);
            var bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            var colorType = data[25];
            if (data[24] != 8 || (colorType != 2 && colorType != 6) || data[28] != 0)
            {
                return bitmap;
            }

            var idat = new MemoryStream();
            var pos = 8;
            while (pos + 8 <= data.Length)
            {
                var length = ReadInt(data, pos);
                var type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                if (type == "IDAT")
                {
                    idat.Write(data, pos + 8, length);
                }

                pos += 12 + length;
            }

            idat.Position = 0;
            var bpp = colorType == 6 ? 4 : 3;
            var stride = width * bpp;
            var previous = new byte[stride];
            var current = new byte[stride];
            using (var zlib = new ZLibStream(idat, CompressionMode.Decompress))
            {
                for (var y = 0; y < height; y++)
                {
                    var filter = zlib.ReadByte();
                    zlib.ReadExactly(current, 0, stride);
                    for (var i = 0; i < stride; i++)
                    {
                        int a = i >= bpp ? current[i - bpp] : 0;
                        int b = previous[i];
                        int c = i >= bpp ? previous[i - bpp] : 0;
                        current[i] = (byte)(current[i] + (filter switch
                        {
                            1 => a,
                            2 => b,
                            3 => (a + b) / 2,
                            4 => Paeth(a, b, c),
                            _ => 0
                        }));
                    }

                    for (var x = 0; x < width; x++)
                    {
                        var i = x * bpp;
                        var alpha = bpp == 4 ? current[i + 3] : 255;
                        bitmap.SetPixel(x, y, (alpha << 24) | (current[i] << 16) | (current[i + 1] << 8) | current[i + 2]);
                    }

                    (previous, current) = (current, previous);
                }
            }

            return bitmap;
        }

        private static int Paeth(int a, int b, int c)
        {
            var p = a + b - c;
            var pa = Math.Abs(p - a);
            var pb = Math.Abs(p - b);
            var pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }

        private static void WriteChunk(Stream stream, string type, byte[] body)
        {
            var lengthBytes = new byte[4];
            WriteInt(lengthBytes, 0, body.Length);
            stream.Write(lengthBytes, 0, 4);
            var typed = new byte[4 + body.Length];
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, typed, 0);
            Array.Copy(body, 0, typed, 4, body.Length);
            stream.Write(typed, 0, typed.Length);
            var crc = new byte[4];
            WriteInt(crc, 0, (int)Crc(typed));
            stream.Write(crc, 0, 4);
        }

        private static uint Crc(byte[] bytes)
        {
            if (_crcTable == null)
            {
                var table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    var c = n;
                    for (var k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    }

                    table[n] = c;
                }

                _crcTable = table;
            }

            var crc = 0xFFFFFFFF;
            foreach (var b in bytes)
            {
                crc = _crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }

            return crc ^ 0xFFFFFFFF;
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static int ReadInt(byte[] buffer, int offset)
        {
            return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
        }
    }

    internal static class Jpeg
    {
        /// <summary>Reads the size from the first start-of-frame marker.</summary>
        public static bool TryReadSize(byte[] data, out int width, out int height)
        {
            width = height = 0;
            if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
            {
                return false;
            }

            var pos = 2;
            while (pos + 9 < data.Length)
            {
                if (data[pos] != 0xFF)
                {
                    return false;
                }

                var marker = data[pos + 1];
                var length = (data[pos + 2] << 8) | data[pos + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    height = (data[pos + 5] << 8) | data[pos + 6];
                    width = (data[pos + 7] << 8) | data[pos + 8];
                    return width > 0 && height > 0;
                }

                pos += 2 + length;
            }

            return false;
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Drawable()
        {
        }

        internal Drawable(int resourceId)
        {
            ResourceId = resourceId;
        }

        /// <summary>The drawable resource it was loaded from (0 when made in code).</summary>
        public int ResourceId { get; }

        public virtual Drawable Current => this;
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
    }

    /// <summary>A shape drawable: keeps its colour, corners and stroke.</summary>
    public class GradientDrawable : Drawable
    {
        public int Color { get; private set; }

        public float CornerRadius { get; private set; }

        public float[] CornerRadii { get; private set; }

        public int StrokeWidth { get; private set; }

        public Color StrokeColor { get; private set; }

        public void SetColor(int argb) => Color = argb;

        public void SetCornerRadius(float radius) => CornerRadius = radius;

        public void SetCornerRadii(float[] radii) => CornerRadii = radii;

        public void SetStroke(int width, Color color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}
