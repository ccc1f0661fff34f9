/*
 * Computes the MD5 of a file's full contents as lowercase hex. PdfService uses it for attachment
 * rows, attachment keys and the output file name. Both overloads load the whole file into memory
 * before hashing.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Jalsazo {
    internal class MD5Generator {

        public MD5Generator() {}

        /// <summary>
        /// Writes the high nibble and then the low nibble of each byte. Values 0 to 9 become '0' to
        /// '9' and 10 to 15 become 'a' to 'f', so byte 0xAF gives "af" and a 16-byte hash gives 32
        /// characters.
        /// </summary>
        private String convertToHex(byte[] data) { 
          String hashString = ""; 
          for (int i = 0; i < data.Length; i++) { 
            int halfbyte = (data[i] >> 4) & 0xF; 
            int two_halfs = 0; 
            // The loop runs twice, once with two_halfs at 0 and once at 1.
            do { 
              if ((0 <= halfbyte) && (halfbyte <= 9)) 
                hashString += (char) (48 + halfbyte); 
              else 
                hashString += (char) (97 + (halfbyte - 10)); 
              halfbyte = data[i] & 0xF; 
            } while(two_halfs++ < 1); 
          } 
          return hashString; 
        } 

        public String getMD5(string AbsolutePath) {
          Stream fs = new FileStream(AbsolutePath, FileMode.Open, FileAccess.Read);
          long longfilesize = fs.Length;
          // The buffer size comes from casting the length to int.
          byte[] filecontents = new byte[(int)longfilesize];
          fs.Read(filecontents, 0, (int)longfilesize);
          fs.Close();

          MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider(); 
          return convertToHex(md5.ComputeHash(filecontents)); 
        }

        /// <summary>
        /// Hashes the same way as the path overload, using the file's FilePath.
        /// </summary>
        public String getMD5(FileDetails archivo) {
          Stream fs = new FileStream(archivo.FilePath, FileMode.Open, FileAccess.Read);
          long longfilesize = fs.Length;
          byte[] filecontents = new byte[(int)longfilesize];
          fs.Read(filecontents, 0, (int)longfilesize);
          fs.Close();

          MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider(); 
          return convertToHex(md5.ComputeHash(filecontents)); 
        }
    }
}
