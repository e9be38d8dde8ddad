/*
 * Reads a whole file at a path into a byte array for IFileHelper, returning null when the read
 * throws instead of passing the exception on.
 */
using System;
using System.IO;
using Android.Graphics;
using EvbeNex.Core.Helpers.Interface;
using static Android.Graphics.Bitmap.Config;

namespace EvbeNex.Droid.Helpers
{
    public class AndroidFileHelper : IFileHelper
    {
        public byte[] GetBytes(string path)
        {
            try
            {
                return System.IO.File.ReadAllBytes(path);
            }
            catch(Exception ex)
            {
                return null;
            }
        }
    }
}
