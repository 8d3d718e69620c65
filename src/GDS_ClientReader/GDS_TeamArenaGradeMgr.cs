/*
 * Loads the team arena grade table into DataList, keyed by ID, from a file path or an in-memory
 * byte array. It can dump the loaded rows as text. Both loaders read the 8-byte header: a 16-bit
 * mark that must be 5098, a 16-bit version that must be at least 1, and a 32-bit count. They then
 * call ReadRecode once per row on the same reader. The byte layout and field names match the world
 * arena grade table. The dictionary is never cleared, so loads accumulate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_TeamArenaGradeMgr : GDS_ManagerReader
    {
        public Dictionary<Int32, GDS_TeamArenaGrade> DataList = new Dictionary<Int32, GDS_TeamArenaGrade>();

        public GDS_TeamArenaGradeMgr()
        {
        }

        public override void LoadDataFile(string DataFilePath)
        {
            FileStream file_stream = File.Open(DataFilePath, FileMode.Open);
            BinaryReader Reader = new BinaryReader(file_stream);

            int DataMark = Reader.ReadInt16();
            if (DataMark != 5098) { throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다."); }

            int DataVersion = Reader.ReadInt16();
            if (DataVersion < 1) { throw new NotMatchedVersionException("데이터 버젼이 낮습니다"); }

            // Zero or negative counts skip the loop. A count larger than the rows present ends in
            // EndOfStreamException.
            int DataCount = Reader.ReadInt32();
            for (int i = 0; i < DataCount; i++)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            MemoryStream stream = new MemoryStream(bytes);
            BinaryReader Reader = new BinaryReader(stream);

            int DataMark = Reader.ReadInt16();
            if (DataMark != 5098) { throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다."); }

            int DataVersion = Reader.ReadInt16();
            if (DataVersion < 1) { throw new NotMatchedVersionException("데이터 버젼이 낮습니다"); }

            int DataCount = Reader.ReadInt32();
            for (int i = 0; i < DataCount; i++)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }


        private void ReadRecode(BinaryReader Reader)
        {
            GDS_TeamArenaGrade NewData = new GDS_TeamArenaGrade();

            // The read order is the byte layout: ID, name, four bounds, three rewards, four
            // trailing values. That is 66 fixed bytes plus the name's length prefix and bytes.
            NewData.ID= Reader.ReadInt32();
            NewData.InName= Reader.ReadString();
            NewData.MinArenaPoint= Reader.ReadInt32();
            NewData.MaxArenaPoint= Reader.ReadInt32();
            NewData.MinRank= Reader.ReadInt32();
            NewData.MaxRank= Reader.ReadInt32();
            // Each reward is read as Int16 type code, Int32 ID, Int32 count. An undefined code
            // survives the enum cast unchanged.
            NewData.Reward1Type = (GDE_RewardType)Reader.ReadInt16();
            NewData.Reward1ID= Reader.ReadInt32();
            NewData.Reward1Count= Reader.ReadInt32();
            NewData.Reward2Type = (GDE_RewardType)Reader.ReadInt16();
            NewData.Reward2ID= Reader.ReadInt32();
            NewData.Reward2Count= Reader.ReadInt32();
            NewData.Reward3Type = (GDE_RewardType)Reader.ReadInt16();
            NewData.Reward3ID= Reader.ReadInt32();
            NewData.Reward3Count= Reader.ReadInt32();
            NewData.WinValorPoint= Reader.ReadInt32();
            NewData.LoseValorPoint= Reader.ReadInt32();
            NewData.ResetArenaPoint= Reader.ReadInt32();
            NewData.GradeStar= Reader.ReadInt32();

            // A repeated ID throws ArgumentException from Add, leaving earlier rows loaded.
            DataList.Add(NewData.ID, NewData);
        }


        public void DumpTable(string DumpBaseDir)
        {
            // Creates or overwrites TeamArenaGrade.txt in the given folder, one debug line per
            // row.
            StreamWriter DumpFile = new StreamWriter(DumpBaseDir + "\\" + "TeamArenaGrade" + ".txt");
            DumpFile.WriteLine("-------------------------------- Dump Table = TeamArenaGrade" + " -----------------------------------");

            foreach (KeyValuePair<Int32, GDS_TeamArenaGrade> Data1 in DataList)
            {
                DumpFile.WriteLine(Data1.Value.GetDebugString());
            }

            DumpFile.Close();
        }
    }
}
