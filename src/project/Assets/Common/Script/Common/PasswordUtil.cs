/*
 * Turns a password into two 64-bit numbers. The text is hashed with MD5 twice, each time behind a
 * fixed byte prefix, and the 16-byte digest is split into two big-endian longs.
 */
using System.Security.Cryptography;
using UnityEngine;
using System;


public class PasswordUtil
{
    public PasswordUtil()
    {
    }

    public static long[] encryptPassword(string passwd)
    {
        byte[] bytes = encrypt(passwd);
        // Bytes 0–7 form head and bytes 8–15 form tail. A first byte of 0x80 or more makes head
        // negative.
        long head = PasswordUtil.bytes2Long(PasswordUtil.subarray(bytes, 0, 8), 8);
        long tail = PasswordUtil.bytes2Long(PasswordUtil.subarray(bytes, 8, 16), 8);
        return new long[] { head, tail };
    }

    private static byte[] encrypt(string passwd)
    {
        try
        {
            MD5 md = MD5.Create();
            // UTF-16 big-endian gives two bytes per character, so a 5-character password makes a
            // 10-byte k0 and a 12-byte k1.
            byte[] k0 = System.Text.Encoding.BigEndianUnicode.GetBytes(passwd);
            byte[] k1 = new byte[k0.Length + 2];
            k1[0] = 0x74;
            k1[1] = 0x74;
            Array.Copy(k0, 0, k1, 2, k0.Length);
            byte[] k2 = md.ComputeHash(k1);

            byte[] k =new byte[19];
            k[0]=0x68;
            k[1]=0x65;
            k[2]=0x68;
            Array.Copy(k2, 0, k, 3, 16);
            byte[] md5 = md.ComputeHash(k);
            return md5;
        }
        catch
        {
            Debug.LogError("PasswordUtil$MD5_ERROR");
        }
        return new byte[0];
    }

    private static byte[] subarray(byte[] array, int startIndexInclusive, int endIndexExclusive)
    {
        if (array == null)
        {
            return null;
        }
        // Bounds are clamped into the array, and an empty or reversed range yields an empty array.
        if (startIndexInclusive < 0)
        {
            startIndexInclusive = 0;
        }
        if (endIndexExclusive > array.Length)
        {
            endIndexExclusive = array.Length;
        }
        int newSize = endIndexExclusive - startIndexInclusive;
        if (newSize <= 0)
        {
            return new byte[0];
        }

        byte[] subarray = new byte[newSize];
        Array.Copy(array, startIndexInclusive, subarray, 0, newSize);
        return subarray;
    }

    private static long bytes2Long(byte[] bytes, int byteLength)
    {
        long value = 0;
        for (int i = 0; i < byteLength; i++)
        {
            // The first byte is most significant, so bytes 00 … 00 01 02 give 258. The shift is
            // masked to 0–63.
            value |= (b2ul(bytes[i]) << (((byteLength - 1 - i) * 8) & 63));
        }
        return value;
    }
    /// <summary>
    /// Returns the byte's 0–255 value as a long, so shifts of up to 56 bits are done in 64-bit
    /// arithmetic.
    /// </summary>
    private static long b2ul(byte b)
    {
        return (b + 256) % 256;
    }
}
