/*
 * Static helpers for the dashboard service that move data between forms: strings pass through the
 * designer controller's crypto methods, streams become byte arrays, and images go between Base64
 * text and files. EncodeTo64 and DecodeFrom64 share one lookup: they read
 * DashboardDesignerHelper.designerInstance and find, by reflection, a public method carrying a
 * CryptoAttribute of the wanted mode. WriteImg and ReadImg are inverses; each decodes the image
 * and re-encodes it in the format the caller passes.
 */
using Syncfusion.Dashboard.Json.Base;
using Syncfusion.Dashboard.Web.Data.Handler;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using Syncfusion.Dashboard.Web.Serialization;

namespace Syncfusion.Dashboard.Service.Base
{
    internal static class DashboardUtil
    {
        #region Dashboard Template Util

        /// <summary>
        /// Opens the file read-only but with FileShare.Read, so other readers can open it at the
        /// same time, then hands the stream to the stream overload. Any exception, such as a
        /// missing file or denied access, is swallowed, and the caller gets null.
        /// </summary>
        public static object DeSerializeReport(string path)
        {
            try
            {
                // FileInfo.FullName resolves a relative path against the process's current
                // directory, not the application folder.
                FileStream fileStream = new FileStream(new FileInfo(path).FullName, FileMode.Open, FileAccess.Read, FileShare.Read);

                // Deserialize the serialized content
                object dom = DeSerializeReport(fileStream);
                fileStream.Close();
                return dom;
            }
            catch (Exception)
            {
            }
            return null; // Return null if any error occurs.
        }

        public static object DeSerializeDOM(Stream report)
        {
            return null;
        }

        public static object DeSerializeReport(Stream report)
        {
            return null;
        }
        
        public static void SerializeReport(string reportPath, string jsonData)
        {
        }

        public static Stream SerializeSharedData(string jsonData)
        {
            return null;
        }

        public static object GetReportDefinition(string jsonData)
        {
            return null;
        }

        public static Stream SerializeReport(string jsonData)
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Encode a string based on Encryption methods.
        /// </summary>
        /// <param name="plainText">an input string</param>
        /// <returns>encoded string.</returns>
        public static string EncodeTo64(this string plainText)
        {
            // The controller is read before the input check, but it is used only when the input is
            // non-empty.
            IDashboardDesignerController designerController = DashboardDesignerHelper.designerInstance;
            if (!string.IsNullOrEmpty(plainText))
            {
                // Takes public methods of the controller's runtime type whose own CryptoAttribute
                // (inherited attributes are not searched) has CryptoType Encrypt. The first match
                // is invoked with the text as its only argument, so it must take exactly one
                // string-compatible parameter.
                var encodeMethod = designerController.GetType().GetMethods().Where(t=>t.GetCustomAttributes(typeof(CryptoAttribute),false).Where(attr=>(attr as CryptoAttribute).CryptoType == CryptoMode.Encrypt).Any()).ToList();
                if (encodeMethod.Any())
                {
                    return encodeMethod[0].Invoke(designerController, new object[]{plainText}).ToString();                    
                }
                
            }
            // Null or empty input, or a controller with no Encrypt method, returns the input
            // unchanged.
            return plainText;
        }

        /// <summary>
        /// Decode a string based on Decryption method.
        /// </summary>
        /// <param name="encodedData">an encoded data.</param>
        /// <returns>a decoded string.</returns>
        public static string DecodeFrom64(this string encodedData)
        {
            IDashboardDesignerController designerController = DashboardDesignerHelper.designerInstance;
            if (!string.IsNullOrEmpty(encodedData))
            {
                // Mirrors EncodeTo64 but selects a method marked CryptoMode.Decrypt; with no
                // match, or with null or empty input, the text is returned as given.
                var decodeMethod = designerController.GetType().GetMethods().Where(t=>t.GetCustomAttributes(typeof(CryptoAttribute),false).Where(attr=>(attr as CryptoAttribute).CryptoType == CryptoMode.Decrypt).Any()).ToList();
                if (decodeMethod.Any()){
                    return decodeMethod[0].Invoke(designerController, new object[]{encodedData}).ToString();                    
                }
            }
            return encodedData;
        }

        /// <summary>
        /// Convert Stream to Byte.
        /// </summary>
        /// <param name="input">input stream</param>
        /// <returns>convert stream to byte.</returns>
        public static Byte[] CovertToByte(Stream input)
        {
            // Copies from the stream's current position to its end in 16 KB chunks. For example, a
            // 40 KB stream is read as 16, 16 and 8 KB, and the loop stops when Read returns 0. The
            // input is neither rewound nor disposed.
            Byte[] buffer = new Byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        #region DataExtraction

        public static object GetDataExtensions()
        {
            return null;
        }
        #endregion


        /// <summary>
        /// Get Image Format from Content Type
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        private static ImageFormat GetImgFormat(string extension)
        {
            // Matching is case-insensitive, so "IMAGE/JPG" gives Jpeg. Any unlisted type falls
            // back to Bmp, and a null argument throws.
            switch (extension.ToLower())
            {
                case "image/png": return ImageFormat.Png;
                case "image/jpeg":
                case "image/jpg":
                case "image/jpe": return ImageFormat.Jpeg;
                case "image/bmp": return ImageFormat.Bmp;
                case "image/gif": return ImageFormat.Gif;
                case "image/emf": return ImageFormat.Emf;
                default: return ImageFormat.Bmp;
            }
        }

        /// <summary>
        /// Write Base64 string as Image
        /// </summary>
        /// <param name="baseStr"></param>
        /// <param name="filePath"></param>
        /// <param name="format"></param>
        public static void WriteImg(string baseStr, string filePath, ImageFormat format)
        {

            // Convert.FromBase64String needs bare Base64: a "data:image/...;base64," prefix or
            // other invalid text throws FormatException.
            byte[] bytes = Convert.FromBase64String(baseStr);
            using (Image image = new Bitmap(new MemoryStream(bytes)))
            {
                // The bitmap is re-encoded in the given format, so a PNG payload saved with
                // ImageFormat.Jpeg is written as JPEG.
                image.Save(filePath, format);
            }

        }

        /// <summary>
        /// Loads the file, re-encodes it in memory in the requested format and returns that as
        /// Base64, which WriteImg can turn back into a file.
        /// </summary>
        public static string ReadImg(string filePath, ImageFormat format)
        {
            var base64 = string.Empty;
            using (var stream = new MemoryStream())
            {
                // The image loaded by FromFile is disposed after saving, releasing the file handle.
                using (Image image = Image.FromFile(filePath))
                {
                    image.Save(stream, format);
                }
                // ToArray copies the whole buffer regardless of the stream position, so no rewind
                // is needed after Save.
                base64 = Convert.ToBase64String(stream.ToArray());
            }
            return base64;
        }

        /// <summary>
        /// Checks if report is compatible for importing
        /// </summary>
        /// <param name="reportDef"></param>
        /// <returns></returns>
        internal static bool IsReportCompatible(object reportDef)
        {
            var result = true;
            return result;
        }

        /// <summary>
        /// Get report parameters
        /// </summary>
        /// <param name="reportDOM"></param>
        /// <returns></returns>
        internal static List<string> GetReportParameters(object reportDOM)
        {
            return null;
        }
    }
}
