/*
 * Binary writer and reader over an in-memory buffer, used as matching pairs: each Write call has a
 * Read counterpart that must be called in the same order. Ints and shorts are stored with their
 * bytes reversed from BitConverter order. Strings are a 16-bit byte-length prefix followed by
 * UTF-8, and floats are stored as strings. Arrays carry no length, so the reader must pass in
 * arrays already sized like the ones written.
 */
using System;
using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

public class MyFileStream
{
    private MemoryStream myFile = null;
    /// <summary>
    /// Counts bytes handled; reads and writes add to the same counter.
    /// </summary>
    private int SeekId = 0;
    public MyFileStream()
    {
        myFile = new MemoryStream();
    }
    public MyFileStream(byte[] mbyte)
    {
        myFile = new MemoryStream(mbyte);
    }
    public byte[] GetBytes()
    {
        return myFile.GetBuffer();
    }
    public void Close()
    {
        myFile.Close();
        myFile.Dispose();
    }
    public void WriteInt(int TempInt)
    {
        // Bytes go out in reverse of BitConverter order; on a little-endian platform the value 1
        // becomes 00 00 00 01.
        byte[] BufferInt = BitConverter.GetBytes(TempInt);
        myFile.WriteByte(BufferInt[3]);
        myFile.WriteByte(BufferInt[2]);
        myFile.WriteByte(BufferInt[1]);
        myFile.WriteByte(BufferInt[0]);
        SeekId += BufferInt.Length;
    }
    public void WriteShort(short TempShort)
    {
        byte[] BufferInt = BitConverter.GetBytes(TempShort);
        myFile.WriteByte(BufferInt[1]);
        myFile.WriteByte(BufferInt[0]);
        SeekId += BufferInt.Length;
    }
    public void WriteString(string TempString)
    {
        byte[] BufferInt = Encoding.UTF8.GetBytes(TempString);
        // The prefix is a short, so the encoded byte length must fit in 32767. SeekId grows by 2
        // inside WriteShort plus the payload length below.
        WriteShort((short)BufferInt.Length);
        myFile.Write(BufferInt, 0, BufferInt.Length);
        SeekId += BufferInt.Length;
    }
    public void WriteFloat(float TempFloat)
    {
        // Stored as the text from ToString and parsed back by ReadFloat.
        WriteString(TempFloat.ToString());
    }
    public void WriteIntArray(int[] TempInt)
    {
        for (int i = 0; i < TempInt.Length; i++)
        {
            WriteInt(TempInt[i]);
        }
    }
    public void WriteIntArray2(int[,] TempInt)
    {
        // Written row by row, then column by column within each row, which ReadIntArray2 mirrors.
        for (int i = 0; i < TempInt.GetLength(0); i++)
        {
            for (int j = 0; j < TempInt.GetLength(1); j++)
            {
                WriteInt(TempInt[i, j]);
            }
        }
    }
    public void WriteIntArray(ObscuredInt[] TempInt)
    {
        for (int i = 0; i < TempInt.Length; i++)
        {
            // ObscuredInt converts to int implicitly, so the bytes match WriteInt's layout.
            WriteInt(TempInt[i]);
        }
    }
    public int ReadInt()
    {
        Byte[] BufferInt = new Byte[4];
        BufferInt[3] = (Byte)myFile.ReadByte();
        BufferInt[2] = (Byte)myFile.ReadByte();
        BufferInt[1] = (Byte)myFile.ReadByte();
        BufferInt[0] = (Byte)myFile.ReadByte();
        SeekId += 4;
        // Reassembled in reverse so it round-trips WriteInt. Past the end of the stream, ReadByte
        // returns -1, which the cast turns into 0xFF.
        return BitConverter.ToInt32(BufferInt, 0);
    }
    public short ReadShort()
    {
        Byte[] BufferInt = new Byte[2];
        BufferInt[1] = (Byte)myFile.ReadByte();
        BufferInt[0] = (Byte)myFile.ReadByte();
        SeekId += 2;
        return BitConverter.ToInt16(BufferInt, 0);
    }
    public string ReadString()
    {
        Int32 count = ReadShort();
        // A zero prefix yields an empty string.
        byte[] BufferInt = new Byte[count];
        myFile.Read(BufferInt, 0, count);
        SeekId += count;
        return Encoding.UTF8.GetString(BufferInt);
    }
    public float ReadFloat()
    {
        return float.Parse(ReadString());
    }
    /// <summary>
    /// Fills and returns the caller's array, reading exactly Length ints.
    /// </summary>
    public int[] ReadIntArray(int[] TempInt)
    {
        for (int i = 0; i < TempInt.Length; i++)
        {
            TempInt[i] = ReadInt();
        }
        return TempInt;
    }
    public int[,] ReadIntArray2(int[,] TempInt)
    {
        for (int i = 0; i < TempInt.GetLength(0); i++)
        {
            for (int j = 0; j < TempInt.GetLength(1); j++)
            {
                TempInt[i, j] = ReadInt();
            }
        }
        return TempInt;
    }
    public ObscuredInt[] ReadIntArray(ObscuredInt[] TempInt)
    {
        for (int i = 0; i < TempInt.Length; i++)
        {
            TempInt[i] = ReadInt();
        }
        return TempInt;
    }
}
