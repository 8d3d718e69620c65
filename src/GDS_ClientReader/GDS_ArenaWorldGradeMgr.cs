/*
 * Loads the world arena grade table into DataList, keyed by ID, from a file path or from a byte
 * array. It can write the rows back out as text. Each loader reads a 16-bit mark that must be 5098
 * and a 16-bit version that must be at least 1. It then reads a 32-bit row count and has
 * ReadRecode parse that many rows from the shared reader. The byte layout equals the arena grade
 * table's. Only the two point fields after the rewards carry different names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_ArenaWorldGradeMgr : GDS_ManagerReader
    {
        public Dictionary<Int32, GDS_ArenaWorldGrade> DataList = new Dictionary<Int32, GDS_ArenaWorldGrade>();

        public GDS_ArenaWorldGradeMgr()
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

            // Non-positive counts load nothing. A count larger than the data throws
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
            GDS_ArenaWorldGrade NewData = new GDS_ArenaWorldGrade();

            // The row is 66 fixed bytes plus the length-prefixed name. For example, a 6-letter
            // ASCII name adds 7 bytes, so the row takes 73.
            NewData.ID= Reader.ReadInt32();
            NewData.InName= Reader.ReadString();
            NewData.MinArenaPoint= Reader.ReadInt32();
            NewData.MaxArenaPoint= Reader.ReadInt32();
            NewData.MinRank= Reader.ReadInt32();
            NewData.MaxRank= Reader.ReadInt32();
            // Three reward groups of Int16 type code, Int32 ID and Int32 count, 10 bytes each.
            // Undefined type codes are kept by the enum cast.
            NewData.Reward1Type = (GDE_RewardType)Reader.ReadInt16();
            NewData.Reward1ID= Reader.ReadInt32();
            NewData.Reward1Count= Reader.ReadInt32();
            NewData.Reward2Type = (GDE_RewardType)Reader.ReadInt16();
            NewData.Reward2ID= Reader.ReadInt32();
            NewData.Reward2Count= Reader.ReadInt32();
            NewData.Reward3Type = (GDE_RewardType)Reader.ReadInt16();
            NewData.Reward3ID= Reader.ReadInt32();
            NewData.Reward3Count= Reader.ReadInt32();
            // Same slots that hold the win and lose point values in the arena grade layout.
            NewData.WinValorPoint= Reader.ReadInt32();
            NewData.LoseValorPoint= Reader.ReadInt32();
            NewData.ResetArenaPoint= Reader.ReadInt32();
            NewData.GradeStar= Reader.ReadInt32();

            // Add throws ArgumentException on an ID already present, ending the load at that row.
            DataList.Add(NewData.ID, NewData);
        }


        public void DumpTable(string DumpBaseDir)
        {
            // Creates or overwrites ArenaWorldGrade.txt in the given folder, one line per loaded
            // row.
            StreamWriter DumpFile = new StreamWriter(DumpBaseDir + "\\" + "ArenaWorldGrade" + ".txt");
            DumpFile.WriteLine("-------------------------------- Dump Table = ArenaWorldGrade" + " -----------------------------------");

            foreach (KeyValuePair<Int32, GDS_ArenaWorldGrade> Data1 in DataList)
            {
                DumpFile.WriteLine(Data1.Value.GetDebugString());
            }

            DumpFile.Close();
        }
    }
}
