/*
 * Loads string-keyed constant tables from a binary format into dictionaries and dumps them back as
 * text. Each manager reads a header, an Int16 type tag that must equal 0x13EA, an Int16 version no
 * lower than GDS_CONST.MinDataVersion and an Int32 record count, then calls its private ReadRecode
 * that many times, adding each record to DataList. LoadDataFile and LoadDataFromMemory differ only
 * in where the stream comes from. DumpTable writes whatever DataList holds, so it shows records
 * only after a load.
 */
using System;
using System.Collections.Generic;
using System.IO;

using GDS_ClientDefine;

namespace GDS_ClientReader
{
    //------------------------------------------------------------------------------
    // GDS_CONST : 리더의 버젼정보
    //------------------------------------------------------------------------------
    public class GDS_CONST
    {
        /// <summary>
        /// Lowest accepted header version; both load methods reject a smaller value and check no
        /// upper bound.
        /// </summary>
        public const int MinDataVersion = 1;
        public const int ReaderType = 1;
    }

    //------------------------------------------------------------------------------
    // Exception : 타입이 맞지 않음
    //------------------------------------------------------------------------------
    public class NotMatchedDataTypeException : Exception
    {
        /// <summary>
        /// Raised by the load methods when the first Int16 of the data differs from the expected
        /// tag.
        /// </summary>
        public NotMatchedDataTypeException()
        {
        }

        public NotMatchedDataTypeException(string message) : base(message)
        {
        }

        public NotMatchedDataTypeException(string message, Exception inner) : base(message, inner)
        {
        }

    }

    //------------------------------------------------------------------------------
    // Exception : 버젼이 맞지 않음
    //------------------------------------------------------------------------------
    public class NotMatchedVersionException : Exception
    {
        /// <summary>
        /// Raised when the header version is below GDS_CONST.MinDataVersion.
        /// </summary>
        public NotMatchedVersionException()
        {
        }

        public NotMatchedVersionException(string message) : base(message)
        {
        }

        public NotMatchedVersionException(string message, Exception inner) : base(message, inner)
        {
        }

    }

    //------------------------------------------------------------------------------
    // Reader Managers
    //------------------------------------------------------------------------------
    public class GDS_ManagerReader
    {
        public GDS_ManagerReader() { }
        /// <summary>
        /// The base implementations do nothing, so calling either load method through a plain
        /// GDS_ManagerReader leaves no data loaded.
        /// </summary>
        public virtual void LoadDataFile(String DataFilePath) { }
        public virtual void LoadDataFromMemory(byte[] bytes) { }
    };

    //------------------------------------------------------------------------------
    // DataBank : GDS_Constance
    //------------------------------------------------------------------------------
	 
    public class GDS_ConstanceMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Keyed by each record's KeyString; a repeated key makes Dictionary.Add throw
        /// ArgumentException, and records added before it stay in the dictionary. A second load
        /// adds to the same dictionary, so loading the same data twice fails on its first key.
        /// </summary>
        public Dictionary<string, GDS_Constance>       DataList = new Dictionary<string,GDS_Constance>();

        public GDS_ConstanceMgr() { }

        public override void LoadDataFile(String DataFilePath) 
     	{
	        // File.Open with only FileMode.Open asks for read/write access with no sharing, so it
	        // throws if the file is missing, read-only or open elsewhere.
	        BinaryReader        reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));

	        // BinaryReader reads little-endian, and the Int16 is sign-extended into int before the
	        // comparison.
	        int         DataType = reader.ReadInt16();
	        if( DataType != 0x13EA )        // GD(5098)
	        {
		        throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
	        }

	        int         Version = reader.ReadInt16();
	        if( Version < GDS_CONST.MinDataVersion )
	        {
		        throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
	        }

	        // A zero or negative count skips the loop and leaves DataList unchanged.
	        int         TotalCount = reader.ReadInt32();
	        
            // Records follow one another with no length prefix, so ReadRecode must consume exactly
            // one record's fields; reading past the end throws EndOfStreamException.
            for(int i=0; i<TotalCount; i++)
	        {
                ReadRecode(reader);
	        }

			reader.Close();

 	    }
        
     	public override void LoadDataFromMemory(byte[] bytes)
     	{
	        // The reader wraps a MemoryStream over the caller's array; the header checks and
	        // record loop below match LoadDataFile.
	        BinaryReader        reader = new BinaryReader(new MemoryStream(bytes));

	        int         DataType = reader.ReadInt16();
	        if( DataType != 0x13EA )        // GD(5098)
	        {
		        throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
	        }

	        int         Version = reader.ReadInt16();
	        if( Version < GDS_CONST.MinDataVersion )
	        {
		        throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
	        }

	        int         TotalCount = reader.ReadInt32();
	        
            for(int i=0; i<TotalCount; i++)
	        {
                ReadRecode(reader);
	        }

			reader.Close();
        }
        
      	  private void ReadRecode(BinaryReader Reader)
          {
		    // Reads ID as Int32, KeyString as a BinaryReader string (a 7-bit encoded length
		    // followed by UTF-8 bytes by default) and Val as a 4-byte float, in exactly that
		    // order.
		    GDS_Constance	NewRecode = new GDS_Constance();

		    NewRecode.ID = Reader.ReadInt32();
		    NewRecode.KeyString = Reader.ReadString();
		    NewRecode.Val = Reader.ReadSingle();
		    DataList.Add(NewRecode.KeyString, NewRecode);
	      }
        
        
       public void DumpTable(String DumpBaseDir)
       {
	        // The path is DumpBaseDir joined with a backslash; StreamWriter creates Constance.txt
	        // or overwrites an existing one.
	        StreamWriter	TextWriter = new StreamWriter(DumpBaseDir + "\\Constance.txt");
	        TextWriter.WriteLine("-------------------------------- Dump Table = Constance -----------------------------------");
	        // One line per record after the header line, in the dictionary's enumeration order.
	        foreach(var item in DataList)
            {
                TextWriter.WriteLine(item.Value.GetDebugString());
            }
	        TextWriter.Close();

       }
        
    };

    //------------------------------------------------------------------------------
    // DataBank : GDS_Constance_Shop
    //------------------------------------------------------------------------------
	 
    public class GDS_Constance_ShopMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Same header, record loop and duplicate-key rule as GDS_ConstanceMgr; the difference is
        /// that each record's float goes into Cost and the dump goes to Constance_Shop.txt.
        /// </summary>
        public Dictionary<string, GDS_Constance_Shop>       DataList = new Dictionary<string,GDS_Constance_Shop>();

        public GDS_Constance_ShopMgr() { }

        public override void LoadDataFile(String DataFilePath) 
     	{
	        BinaryReader        reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));

	        int         DataType = reader.ReadInt16();
	        if( DataType != 0x13EA )        // GD(5098)
	        {
		        throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
	        }

	        int         Version = reader.ReadInt16();
	        if( Version < GDS_CONST.MinDataVersion )
	        {
		        throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
	        }

	        int         TotalCount = reader.ReadInt32();
	        
            for(int i=0; i<TotalCount; i++)
	        {
                ReadRecode(reader);
	        }

			reader.Close();

 	    }
        
     	public override void LoadDataFromMemory(byte[] bytes)
     	{
	        BinaryReader        reader = new BinaryReader(new MemoryStream(bytes));

	        int         DataType = reader.ReadInt16();
	        if( DataType != 0x13EA )        // GD(5098)
	        {
		        throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
	        }

	        int         Version = reader.ReadInt16();
	        if( Version < GDS_CONST.MinDataVersion )
	        {
		        throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
	        }

	        int         TotalCount = reader.ReadInt32();
	        
            for(int i=0; i<TotalCount; i++)
	        {
                ReadRecode(reader);
	        }

			reader.Close();
        }
        
      	  private void ReadRecode(BinaryReader Reader)
          {
		    // Field order is ID as Int32, KeyString as a length-prefixed string, then Cost as a
		    // 4-byte float.
		    GDS_Constance_Shop	NewRecode = new GDS_Constance_Shop();

		    NewRecode.ID = Reader.ReadInt32();
		    NewRecode.KeyString = Reader.ReadString();
		    NewRecode.Cost = Reader.ReadSingle();
		    DataList.Add(NewRecode.KeyString, NewRecode);
	      }
        
        
       public void DumpTable(String DumpBaseDir)
       {
	        StreamWriter	TextWriter = new StreamWriter(DumpBaseDir + "\\Constance_Shop.txt");
	        TextWriter.WriteLine("-------------------------------- Dump Table = Constance_Shop -----------------------------------");
	        foreach(var item in DataList)
            {
                TextWriter.WriteLine(item.Value.GetDebugString());
            }
	        TextWriter.Close();

       }
        
    };

};
