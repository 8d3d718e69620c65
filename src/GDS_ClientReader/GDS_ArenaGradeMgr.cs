/*
 * Loads the arena grade table into DataList, keyed by ID, from either a file path or an in-memory
 * byte array. It can also write the loaded rows to a text file. Both loaders check the same 8-byte
 * header: a mark that must be 5098, a version that must be at least 1, and a row count. They then
 * let ReadRecode consume one row per iteration from the shared reader. Rows are added to the
 * existing dictionary rather than replacing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_ArenaGradeMgr : GDS_ManagerReader
    {
        public Dictionary<Int32, GDS_ArenaGrade> DataList = new Dictionary<Int32, GDS_ArenaGrade>();

        public GDS_ArenaGradeMgr()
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

            // A non-positive count loads nothing. A count larger than the data present fails with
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
            GDS_ArenaGrade NewData = new GDS_ArenaGrade();

            // Row layout: Int32 ID, a length-prefixed name, four Int32 point and rank bounds,
            // three reward groups, and four trailing Int32s. That is 66 bytes plus the name. A
            // 4-letter ASCII name adds 5, giving 71 bytes per row.
            NewData.ID= Reader.ReadInt32();
            NewData.InName= Reader.ReadString();
            NewData.MinArenaPoint= Reader.ReadInt32();
            NewData.MaxArenaPoint= Reader.ReadInt32();
            NewData.MinRank= Reader.ReadInt32();
            NewData.MaxRank= Reader.ReadInt32();
            // Each reward group is an Int16 type code followed by an Int32 ID and an Int32 count,
            // 10 bytes in all. The enum cast keeps undefined codes without complaint.
            NewData.Reward1Type = (GDE_RewardType)Reader.ReadInt16();
            NewData.Reward1ID= Reader.ReadInt32();
            NewData.Reward1Count= Reader.ReadInt32();
            NewData.Reward2Type = (GDE_RewardType)Reader.ReadInt16();
            NewData.Reward2ID= Reader.ReadInt32();
            NewData.Reward2Count= Reader.ReadInt32();
            NewData.Reward3Type = (GDE_RewardType)Reader.ReadInt16();
            NewData.Reward3ID= Reader.ReadInt32();
            NewData.Reward3Count= Reader.ReadInt32();
            NewData.WinHonorPoint= Reader.ReadInt32();
            NewData.LoseHonorPoint= Reader.ReadInt32();
            NewData.ResetArenaPoint= Reader.ReadInt32();
            NewData.GradeStar= Reader.ReadInt32();

            // A duplicate ID makes Add throw ArgumentException and stops the load at that row.
            DataList.Add(NewData.ID, NewData);
        }


        public void DumpTable(string DumpBaseDir)
        {
            // Writes ArenaGrade.txt into the given folder, replacing any existing file, with one
            // line per loaded row.
            StreamWriter DumpFile = new StreamWriter(DumpBaseDir + "\\" + "ArenaGrade" + ".txt");
            DumpFile.WriteLine("-------------------------------- Dump Table = ArenaGrade" + " -----------------------------------");

            foreach (KeyValuePair<Int32, GDS_ArenaGrade> Data1 in DataList)
            {
                DumpFile.WriteLine(Data1.Value.GetDebugString());
            }

            DumpFile.Close();
        }
    }
}
