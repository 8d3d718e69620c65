/*
 * Reads a binary table into DataList, keyed by each record's leading Int32 ID. Either loader
 * validates the header (type tag 5098, version at least 1) and reads an Int32 count. It then lets
 * ReadRecode walk the records one after another on a shared BinaryReader. Each record has 67 fixed
 * bytes around four length-prefixed strings, so its size depends on the text it holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_ScenarioMgr : GDS_ManagerReader
    {

         /// <summary>
         /// Keys come from ID only. A repeated ID makes Add throw ArgumentException, and the
         /// earlier records stay loaded.
         /// </summary>
         public Dictionary<int,GDS_ClientDefine.GDS_Scenario>  DataList = new Dictionary< int , GDS_ClientDefine.GDS_Scenario >();


        public GDS_ScenarioMgr()
        {                  
        }

        public override void  LoadDataFile(String DataFilePath)
        {
            FileStream _fs = File.Open(DataFilePath, FileMode.Open);
            BinaryReader _reader = new BinaryReader(_fs);

            int FileType = (int)_reader.ReadInt16();

            if (FileType != 5098)
            {
                 throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
           

            int Version = (int)_reader.ReadInt16();

            if (Version < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            
            int ItemCount = _reader.ReadInt32();
            
            for (int i = 0; i < ItemCount; i++) ReadRecode(_reader);


            _reader.Close();

        }

        public override void  LoadDataFromMemory(Byte[] bytes)
        {
            MemoryStream _ms = new MemoryStream(bytes);
            BinaryReader _reader = new BinaryReader(_ms);

            int FileType = (int)_reader.ReadInt16();

            if (FileType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }


            int Version = (int)_reader.ReadInt16();

            if (Version < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            // A count of 0 or less reads no records, and a count larger than the data present ends
            // in EndOfStreamException.
            int ItemCount = _reader.ReadInt32();
            
            for (int i = 0; i < ItemCount; i++) ReadRecode(_reader);


            _reader.Close();

        }

        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_Scenario _Info= new GDS_ClientDefine.GDS_Scenario();
            _Info.ID = Reader.ReadInt32();
            _Info.InName = Reader.ReadString();
            // World is a second length-prefixed string directly after InName, so both must be read
            // before the fixed fields that follow.
            _Info.World = Reader.ReadString();
            _Info.DifficultyType = (GDE_DifficultyType)Reader.ReadInt16();
            _Info.ReqTeamLevel = Reader.ReadInt32();
            _Info.ReqScenario = Reader.ReadInt32();
            _Info.ClearRewardType = (GDE_RewardType)Reader.ReadInt16();
            _Info.ClearReward = Reader.ReadInt32();
            _Info.CompleteClearRewardType = (GDE_RewardType)Reader.ReadInt16();
            _Info.CompleteClearReward = Reader.ReadInt32();
            // All ten map slots are read for every record, whatever number of maps a scenario
            // actually uses.
            _Info.MapID1 = Reader.ReadInt32();
            _Info.MapID2 = Reader.ReadInt32();
            _Info.MapID3 = Reader.ReadInt32();
            _Info.MapID4 = Reader.ReadInt32();
            _Info.MapID5 = Reader.ReadInt32();
            _Info.MapID6 = Reader.ReadInt32();
            _Info.MapID7 = Reader.ReadInt32();
            _Info.MapID8 = Reader.ReadInt32();
            _Info.MapID9 = Reader.ReadInt32();
            _Info.MapID10 = Reader.ReadInt32();
            // ReadBoolean consumes a single byte and returns true for any nonzero value.
            _Info.AutoDfiiculty_Hell = Reader.ReadBoolean();
            _Info.Scenario_BGM = Reader.ReadString();
            // Example: with InName of 8, World of 6, Scenario_BGM of 10 and IconPath of 12 ASCII
            // characters, the record is 67 + 9 + 7 + 11 + 13 = 107 bytes.
            _Info.IconPath = Reader.ReadString();

            
            DataList.Add( _Info.ID, _Info);
        }
    

        public void DumpTable( string DumpBaseDir)
        {
            // Overwrites any Scenario.txt in DumpBaseDir.
            StreamWriter _writer = new StreamWriter(DumpBaseDir + @"\Scenario.txt");
            _writer.WriteLine("-------------------------------- Dump Table = Scenario -----------------------------------"); 
            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_Scenario> item in DataList)
            {
                _writer.WriteLine(item.Value.GetDebugString() );                               
            }     
            _writer.Close();
        }     
    }
}
