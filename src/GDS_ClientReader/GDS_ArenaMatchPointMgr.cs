/*
 * Reads the arena match-point table, three integers per row, into DataList keyed by ID. The source
 * can be a file path or a byte array. Both loaders verify a 16-bit mark of 5098 and a 16-bit
 * version of at least 1 before reading a 32-bit row count. They then call ReadRecode that many
 * times on the same reader. Loaded rows accumulate across calls because the dictionary is never
 * cleared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_ArenaMatchPointMgr : GDS_ManagerReader
    {
        public Dictionary<Int32, GDS_ArenaMatchPoint> DataList = new Dictionary<Int32, GDS_ArenaMatchPoint>();

        public GDS_ArenaMatchPointMgr()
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

            // A count of zero or less adds nothing. A count above the rows actually present throws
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
            GDS_ArenaMatchPoint NewData = new GDS_ArenaMatchPoint();

            // Three Int32s, 12 bytes per row. After the 8-byte header, 10 rows take 8 + 10 × 12 =
            // 128 bytes.
            NewData.ID= Reader.ReadInt32();
            NewData.MatchList= Reader.ReadInt32();
            NewData.MatchPoint= Reader.ReadInt32();

            // Add throws ArgumentException if the ID was already loaded.
            DataList.Add(NewData.ID, NewData);
        }


        public void DumpTable(string DumpBaseDir)
        {
            // Replaces or creates ArenaMatchPoint.txt in the given folder and writes one debug
            // line per row.
            StreamWriter DumpFile = new StreamWriter(DumpBaseDir + "\\" + "ArenaMatchPoint" + ".txt");
            DumpFile.WriteLine("-------------------------------- Dump Table = ArenaMatchPoint" + " -----------------------------------");

            foreach (KeyValuePair<Int32, GDS_ArenaMatchPoint> Data1 in DataList)
            {
                DumpFile.WriteLine(Data1.Value.GetDebugString());
            }

            DumpFile.Close();
        }
    }
}
