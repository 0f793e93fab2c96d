/*
 * Holds shared PlayerPrefs key names and a salted MD5 helper used to check saved values such as
 * money.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public class Utilities {
    public static string moneyVerifyField = "2sQtVhi5L4";
    public static string carListStrVerifyField = "lX6Me0eLTV";
    public static string playerCarVerifyField = "Uhkqe1jhJi";
    public static int randomNumber = 822601;
    public static string randomString = "pRcbIZElHl";

    public static string Md5Sum(string strToEncrypt) {
        // randomString is appended before hashing, so changing it changes every digest and makes
        // previously saved hashes stop matching.
        strToEncrypt = strToEncrypt + randomString;
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for(int i = 0; i < hashBytes.Length; i++) {
            // Each byte becomes lowercase hex padded to two digits, for example 10 gives "0a", so
            // the 16 hash bytes yield 32 characters.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }  
}
