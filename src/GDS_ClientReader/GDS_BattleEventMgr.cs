/*
 * Reads battle event records from a binary table, either from a file path or from a byte array,
 * into DataList keyed by each record's ID, and writes them out as a text dump on request. Both
 * loaders check the same 8-byte header: a 16-bit type that must equal 5098, a 16-bit version of at
 * least 1, and a 32-bit record count. They then pass the one open reader to ReadRecode once per
 * record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_BattleEventMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Nothing clears this dictionary, so records from several loads pile up, and loading the
        /// same data twice throws on the first repeated ID.
        /// </summary>
        public Dictionary<int, GDS_ClientDefine.GDS_BattleEvent> DataList = new Dictionary<int, GDS_ClientDefine.GDS_BattleEvent>();
        
        public GDS_BattleEventMgr()
        {
        }
        
        public override void LoadDataFile(string DataFilePath)
        {
            // File.Open with only a mode opens the file for read and write with no sharing, and a
            // missing path throws here, before any header check.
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
            
            // A count of zero or less skips the loop and adds nothing. A count larger than the
            // data throws EndOfStreamException partway through, and the records already added stay
            // in DataList.
            int nDataCount = Reader.ReadInt32();
            
            for(int i=0; i<nDataCount; i++)
            {
                ReadRecode(Reader);
            }
            
            Reader.Close();
        }
        
        public override void LoadDataFromMemory(byte[] bytes)
        {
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
        /// Each record is 36 little-endian bytes in this fixed order, eight 32-bit ints and two
        /// 16-bit enum values, so three records take 108 bytes after the 8-byte header.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_BattleEvent data = new GDS_ClientDefine.GDS_BattleEvent();
            
            data.ID = Reader.ReadInt32();
            data.EventID = Reader.ReadInt32();
            data.ConditionTime = Reader.ReadInt32();
            data.ConditionNod = Reader.ReadInt32();
            // The cast does not check that the number is a defined GDE_GenActorType member, so
            // unknown values pass through as they are.
            data.GenActorType = (GDE_GenActorType)Reader.ReadInt16();
            data.ActorID = Reader.ReadInt32();
            data.ActorLevel = Reader.ReadInt32();
            data.PosIndex = Reader.ReadInt32();
            data.DialogID = Reader.ReadInt32();
            data.CombatEnd = (GDE_CombatResultType)Reader.ReadInt16();
            
            
            DataList.Add(data.ID, data);
        }
        
        public void DumpTable(string DumpBaseDir)
        {
            // Overwrites BattleEvent.txt under DumpBaseDir with a header line and one
            // GetDebugString line per loaded record; inside this method the local named File hides
            // System.IO.File.
            StreamWriter File = new StreamWriter(DumpBaseDir + "\\BattleEvent.txt");

            File.WriteLine("-------------------------------- Dump Table = BattleEvent -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_BattleEvent> kv in DataList)
            {
                File.WriteLine(kv.Value.GetDebugString());
            }
            
            File.Close();
        }
    }
}
