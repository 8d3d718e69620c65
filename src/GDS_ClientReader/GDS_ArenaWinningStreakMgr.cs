/*
 * Reads the arena winning-streak table into DataList, keyed by ID. Each row holds the streak
 * length and two bonus values. Either a file path or a byte array can supply the bytes. Both paths
 * check a 16-bit mark of 5098, then a 16-bit version of at least 1, then read a 32-bit row count.
 * They then call ReadRecode that many times on the one reader. Repeated loads add to the same
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_ArenaWinningStreakMgr : GDS_ManagerReader
    {
        public Dictionary<Int32, GDS_ArenaWinningStreak> DataList = new Dictionary<Int32, GDS_ArenaWinningStreak>();

        public GDS_ArenaWinningStreakMgr()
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

            // A count of zero or less reads nothing. Too large a count ends in
            // EndOfStreamException partway through a row.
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
            GDS_ArenaWinningStreak NewData = new GDS_ArenaWinningStreak();

            // Four Int32s, 16 bytes per row. After the 8-byte header, 5 rows take 8 + 5 × 16 = 88
            // bytes.
            NewData.ID= Reader.ReadInt32();
            NewData.WinningStreak= Reader.ReadInt32();
            NewData.BonusHonor_Arena= Reader.ReadInt32();
            NewData.BonusValor_TeamArena= Reader.ReadInt32();

            // Add throws ArgumentException when the ID is already in DataList, including from a
            // previous load.
            DataList.Add(NewData.ID, NewData);
        }


        public void DumpTable(string DumpBaseDir)
        {
            // Writes ArenaWinningStreak.txt into the given folder, replacing any earlier file, one
            // debug line per row.
            StreamWriter DumpFile = new StreamWriter(DumpBaseDir + "\\" + "ArenaWinningStreak" + ".txt");
            DumpFile.WriteLine("-------------------------------- Dump Table = ArenaWinningStreak" + " -----------------------------------");

            foreach (KeyValuePair<Int32, GDS_ArenaWinningStreak> Data1 in DataList)
            {
                DumpFile.WriteLine(Data1.Value.GetDebugString());
            }

            DumpFile.Close();
        }
    }
}
