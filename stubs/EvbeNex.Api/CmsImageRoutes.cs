// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace EvbeNex.Api
{
    /// <summary>
    /// The CMS's pictures and files that the seeds name (products, promotions, news, tutorials), and the thumbnails the CMS
    /// makes of the pictures: they are not here, so each picture is drawn as a plain PNG picture of a colour of its own,
    /// and each other file is a line of plain text
    /// </summary>
    public static class CmsImageRoutes
    {
        private const int Width = 64;
        private const int Height = 48;
        private static readonly Regex FilePath = new Regex(@"(?<=[""/])(?:images|files|uploads)/[^""\\\s]+\.\w+");

        public static void Map(WebApplication app)
        {
            var folder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            var paths = Directory.GetFiles(Path.Combine(folder, "Seed"), "*.json").Append(Path.Combine(folder, "seed.json"))
                .SelectMany(file => FilePath.Matches(File.ReadAllText(file)).Select(x => x.Value)).ToHashSet();
            app.MapGet("/{**path}", (string path) => !paths.Contains(path.Replace("/thumbnail-", "/")) ? Results.NotFound()
                : Regex.IsMatch(path, @"\.(?:jpg|jpeg|png)$") ? Results.Bytes(Picture(path), "image/png") : Results.Text(Path.GetFileName(path), "text/plain"));
        }

        private static byte[] Picture(string path)
        {
            var colour = MD5.HashData(Encoding.UTF8.GetBytes(path));
            var rows = new byte[Height * (1 + (Width * 3))];
            for (var i = 0; i < rows.Length; i++)
            {
                var column = i % (1 + (Width * 3));
                rows[i] = column == 0 ? (byte)0 : colour[(column - 1) % 3];
            }

            var deflated = new MemoryStream();
            using (var zlib = new ZLibStream(deflated, CompressionLevel.Fastest, true))
            {
                zlib.Write(rows);
            }

            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, Width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), Height);
            header[8] = 8;
            header[9] = 2;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", deflated.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            var typeAndData = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            var number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(typeAndData);
            BinaryPrimitives.WriteUInt32BigEndian(number, Crc32.HashToUInt32(typeAndData));
            png.Write(number);
        }
    }
}
