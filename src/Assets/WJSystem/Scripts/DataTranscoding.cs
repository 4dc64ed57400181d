/*
 * Two reversible character transforms for strings. The fixed one shifts every char down by 10 and
 * rotates the text. The random one picks one of two shifts and appends a marker char that records
 * which shift was used. Each Decryption method undoes only its matching Encryption method.
 */
using UnityEngine;

public class DataTranscoding 
{
    static int FACTOR0 = -10;
    static int FACTOR1 = 13;
    static int FACTOR3 = 3;

    private static int factor;
    private static int randomNum;

    public static string DataEncryption(string data)
    {
        // For a 6-char string this is 2, so a shifted 'abcdef' comes out ordered c, d, e, f, a, b.
        // Strings under 3 chars are not rotated.
        int factor3 = data.Length / FACTOR3;

        char[] tempStrArr = new char[data.Length];
        char[] tempStrArr2 = new char[data.Length];

        for (int i = 0; i != data.Length; i++)
            tempStrArr[i] = (char)(data[i] + FACTOR0);

        int tempIndex = 0;

        for (int i = factor3; i != data.Length; i++)
            tempStrArr2[tempIndex++] = tempStrArr[i];

        for (int i = 0; i != factor3; i++)
            tempStrArr2[tempIndex++] = tempStrArr[i];

        data = new string(tempStrArr2);

        return data;
    }

    public static string DataDecryption(string data)
    {
        int factor3 = data.Length / FACTOR3;

        char[] tempStrArr = new char[data.Length];
       
        int tempIndex = 0;

        // Moves the last Length/3 chars back to the front, which undoes the rotation before the
        // shift is reversed. Encryption keeps the length, so the count matches.
        for (int i = data.Length - factor3; i != data.Length; i++)
            tempStrArr[tempIndex++] = data[i];

        for (int i = 0; i != data.Length - factor3; i++)
            tempStrArr[tempIndex++] = data[i];

        for (int i = 0; i != data.Length; i++)
            tempStrArr[i] = (char)(tempStrArr[i] - FACTOR0);

        data = new string(tempStrArr);

        return data;
    }

    public static string DataRandomEncryption(string data)
    {
        // The integer Range excludes the maximum, so this is 45 or 46. A 45 raises each char by
        // 10; a 46 lowers each char by 13.
        randomNum = UnityEngine.Random.Range(45, 47);
        factor = randomNum == 45 ? FACTOR0 : FACTOR1;

        char[] tempStrArr = new char[data.Length];

        for (int i = 0; i != data.Length; i++)
        {
            tempStrArr[i] = (char)(data[i] - factor);
        }

        data = new string(tempStrArr);
        return data + ((char)randomNum).ToString();
    }

    public static string DataRandomDecryption(string data)
    {
        // The marker 45 is '-'; any other last char is read as the 13 shift. An empty string
        // throws here.
        factor = data[data.Length - 1] == '-' ? FACTOR0 : FACTOR1;

        char[] tempStrArr = new char[data.Length - 1];

        for (int i = 0; i != data.Length - 1; i++)
        {
            tempStrArr[i] = (char)(data[i] + factor);
        }

        data = new string(tempStrArr);
               

        return data;
    }
}
