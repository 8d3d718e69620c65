/*
 * Reads map records from a binary table into DataList keyed by ID. The source is a file path or a
 * byte array, and a text dump can be written afterwards. Both loaders read an 8-byte header, check
 * the 5098 type code and a version of at least 1, and then call ReadRecode once per counted record
 * on the shared reader. Each map record mixes ints, 16-bit enums, one boolean and four strings, so
 * record size varies and every field must be read in exact order to stay aligned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_MapMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Entries build up across loads because nothing clears the dictionary; a reload of the
        /// same IDs throws.
        /// </summary>
        public Dictionary<int, GDS_ClientDefine.GDS_Map> DataList = new Dictionary<int, GDS_ClientDefine.GDS_Map>();
        
        public GDS_MapMgr()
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
            
            // Zero or negative counts read no records; a count beyond the data throws
            // EndOfStreamException and keeps the records already read.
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
        /// Fixed part: eighteen 32-bit ints, five 16-bit enums and one boolean byte make 83 bytes,
        /// plus four length-prefixed strings (InName, Map_BGM, CartoonStart, CartoonEnd). If the
        /// four strings are 4, 8, 6 and 6 ASCII bytes long, each gets a 1-byte prefix, so the
        /// record is 83 + 28 = 111 bytes.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_Map data = new GDS_ClientDefine.GDS_Map();
            
            data.ID = Reader.ReadInt32();
            data.InName = Reader.ReadString();
            // Enum casts from Int16 do not check that the value is defined.
            data.MapType = (GDE_MapType)Reader.ReadInt16();
            data.DifficultyType = (GDE_DifficultyType)Reader.ReadInt16();
            data.EnterStamina = Reader.ReadInt32();
            data.ClearStamina = Reader.ReadInt32();
            data.Map_BGM = Reader.ReadString();
            data.EnvMapID = Reader.ReadInt32();
            data.FirstClearRewardType = (GDE_RewardType)Reader.ReadInt16();
            data.FirstClearRewardID = Reader.ReadInt32();
            data.FirstClearRewardCount = Reader.ReadInt32();
            // ReadBoolean takes one byte and treats any non-zero value as true. No padding
            // follows, so the next int starts on the very next byte.
            data.RewardRuneRandom = Reader.ReadBoolean();
            data.RewardRuneID1 = Reader.ReadInt32();
            data.RewardRuneID2 = Reader.ReadInt32();
            data.RewardExp = Reader.ReadInt32();
            data.RewardGold = Reader.ReadInt32();
            // Min and max extra gold are read as given; nothing here checks that min does not
            // exceed max.
            data.RewardMinExtraGold = Reader.ReadInt32();
            data.RewardMaxExtraGold = Reader.ReadInt32();
            data.RewardRuneList = Reader.ReadInt32();
            data.RewardItemList = Reader.ReadInt32();
            data.RewardActorList = Reader.ReadInt32();
            // The two cartoon strings come between the reward list IDs and LimitTimeForStar, and
            // moving either read shifts every later field.
            data.CartoonStart = Reader.ReadString();
            data.CartoonEnd = Reader.ReadString();
            data.LimitTimeForStar = Reader.ReadInt32();
            data.AdjustBattlePower = Reader.ReadInt32();
            data.MaxStageCount = Reader.ReadInt32();
            data.ActorElementType = (GDE_ActorElement)Reader.ReadInt16();
            data.ActorClassType = (GDE_ActorClass)Reader.ReadInt16();
            
            
            // Throws ArgumentException if an ID repeats.
            DataList.Add(data.ID, data);
        }
        
        public void DumpTable(string DumpBaseDir)
        {
            // Writes Map.txt under DumpBaseDir, replacing any earlier dump, with one
            // GetDebugString line per record after the header.
            StreamWriter File = new StreamWriter(DumpBaseDir + "\\Map.txt");

            File.WriteLine("-------------------------------- Dump Table = Map -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_Map> kv in DataList)
            {
                File.WriteLine(kv.Value.GetDebugString());
            }
            
            File.Close();
        }
    }
}
