/*
 * Builds the signed tokens sent to the device API. GenerateKey turns a password into a key by
 * hashing it with a configured secret and then signing the result with a configured salt.
 * GenerateToken signs the caller's email, address, agent and current ticks with that key, then
 * packs the signature, email and ticks into one Base64 string.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Linq;
using System.Text;

namespace Meldalia
{
    class Token
    {
        static string passwordSecret = ConfigurationManager.AppSettings["PasswordSecret"];
        static string salt = ConfigurationManager.AppSettings["Salt"];


        public static string MD5Hash(string password)
        {
            MD5CryptoServiceProvider x = new MD5CryptoServiceProvider();
            byte[] bs = Encoding.UTF8.GetBytes(password + passwordSecret);
            bs = x.ComputeHash(bs);
            StringBuilder s = new StringBuilder();
            foreach (byte b in bs)
            {
                // Writes two lowercase hex digits per byte, so the 16-byte MD5 digest becomes a
                // 32-character string.
                s.Append(b.ToString("x2"));
            }

            return s.ToString();


        }

        public static string GenerateKey(string password)
        {
            string access = MD5Hash(password);
            string data = string.Join(":", access, salt);
            string ret = "";
            using (HMAC h = HMAC.Create("HMACSHA256"))
            {
                h.Key = Encoding.UTF8.GetBytes(salt);
                h.ComputeHash(Encoding.UTF8.GetBytes(data));
                ret = Convert.ToBase64String(h.Hash);
            }
            return ret;
        }


        public static string GenerateToken(string email, string ip, string userAgent, string key)
        {
            long ticks = DateTime.Now.Ticks;
            string data = string.Join(".", email, ip, userAgent, ticks.ToString());
            string hash = "";
            string unhashedToken = "";
            using (HMAC h = HMAC.Create("HMACSHA256"))
            {
                // The key is the UTF-8 text of the Base64 string from GenerateKey, not its decoded
                // bytes.
                h.Key = Encoding.UTF8.GetBytes(key);
                h.ComputeHash(Encoding.UTF8.GetBytes(data));
                hash = Convert.ToBase64String(h.Hash);
                unhashedToken = string.Join(":", hash, email, ticks.ToString());

            }

            // Each call embeds the current local ticks, so tokens made at different moments differ
            // even when all other inputs are equal.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(unhashedToken));
        }
    }
}
