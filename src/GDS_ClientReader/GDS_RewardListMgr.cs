/*
 * Reads reward list rows from a binary table into DataList keyed by row ID, from a path or a byte
 * array, and dumps them as text on request. Both loaders check the shared 8-byte header, type 5098
 * and a version of at least 1 plus a count, then call ReadRecode per row. Rows are 18 bytes each,
 * so n rows take 8 + 18·n bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_RewardListMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Keyed by ID, not ListID. Many rows can share one ListID, and grouping them is left to
        /// the callers.
        /// </summary>
        public Dictionary<int, GDS_ClientDefine.GDS_RewardList> DataList = new Dictionary<int, GDS_ClientDefine.GDS_RewardList>();
        
        public GDS_RewardListMgr()
        {
        }
        
        public override void LoadDataFile(string DataFilePath)
        {
            BinaryReader Reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));
            
            Int16 nDataType = Reader.ReadInt16();
            if (nDataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
            
            Int16 nDataVersion = Reader.ReadInt16();
            if(nDataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            
            // A count of zero or less reads nothing; too high a count throws EndOfStreamException
            // after adding the rows before it.
            int nDataCount = Reader.ReadInt32();
            
            for(int i=0; i<nDataCount; i++)
            {
                ReadRecode(Reader);
            }
            
            Reader.Close();
        }
        
        public override void LoadDataFromMemory(byte[] bytes)
        {
            // Close on the reader closes this stream too; only reads touch the array.
            MemoryStream stream = new MemoryStream(bytes);
            BinaryReader Reader = new BinaryReader(stream);
            
            Int16 nDataType = Reader.ReadInt16();
            if (nDataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
            
            Int16 nDataVersion = Reader.ReadInt16();
            if(nDataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            
            int nDataCount = Reader.ReadInt32();
            
            for(int i=0; i<nDataCount; i++)
            {
                ReadRecode(Reader);
            }
            
            Reader.Close();
        }
        
        /// <summary>
        /// Layout: int ID, int ListID, 16-bit RewardType, int Reward, int Count. For example, 4
        /// rows are 72 bytes after the header.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_RewardList data = new GDS_ClientDefine.GDS_RewardList();
            
            data.ID = Reader.ReadInt32();
            data.ListID = Reader.ReadInt32();
            // Any 16-bit value is cast to GDE_RewardType unchecked.
            data.RewardType = (GDE_RewardType)Reader.ReadInt16();
            data.Reward = Reader.ReadInt32();
            data.Count = Reader.ReadInt32();
            
            
            // A duplicate ID throws ArgumentException, while a duplicate ListID does not.
            DataList.Add(data.ID, data);
        }
        
        public void DumpTable(string DumpBaseDir)
        {
            // Overwrites RewardList.txt in DumpBaseDir with a header line and one GetDebugString
            // line per row.
            StreamWriter File = new StreamWriter(DumpBaseDir + "\\RewardList.txt");

            File.WriteLine("-------------------------------- Dump Table = RewardList -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_RewardList> kv in DataList)
            {
                File.WriteLine(kv.Value.GetDebugString());
            }
            
            File.Close();
        }
    }
}
