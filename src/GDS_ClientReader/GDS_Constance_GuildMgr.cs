/*
 * Reads a guild constants table into DataList, keyed by each row's string key rather than its
 * numeric ID. Each row is an ID, a key string and a float value. Bytes come from a file path or a
 * byte array. Both loaders check a 16-bit mark of 5098 and a version of at least 1, then read a
 * 32-bit row count. They then call ReadRecode for each row. Rows from earlier loads stay in the
 * dictionary.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_Constance_GuildMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Uses the default string comparer, so lookups are case-sensitive and ordinal.
        /// </summary>
        public Dictionary<string, GDS_Constance_Guild> DataList = new Dictionary<string, GDS_Constance_Guild>();

        public GDS_Constance_GuildMgr()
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

            // A count of zero or less loads nothing. An overstated count throws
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
            GDS_Constance_Guild NewData = new GDS_Constance_Guild();

            // Row layout: Int32 ID, length-prefixed UTF-8 key, 4-byte float. A 10-letter ASCII key
            // gives 4 + 11 + 4 = 19 bytes.
            NewData.ID = Reader.ReadInt32();
            NewData.KeyString = Reader.ReadString();
            NewData.Val = Reader.ReadSingle();

            // Two rows with the same key throw ArgumentException even if their IDs differ. Two
            // rows with the same ID but different keys are both kept.
            DataList.Add(NewData.KeyString, NewData);
        }


        public void DumpTable(string DumpBaseDir)
        {
            // Writes Constance_Guild.txt into the given folder, replacing any existing file, one
            // line per entry.
            StreamWriter DumpFile = new StreamWriter(DumpBaseDir + "\\" + "Constance_Guild" + ".txt");
            DumpFile.WriteLine("-------------------------------- Dump Table = Constance_Guild" + " -----------------------------------");

            foreach (KeyValuePair<string, GDS_Constance_Guild> Data1 in DataList)
            {
                DumpFile.WriteLine(Data1.Value.GetDebugString());
            }

            DumpFile.Close();
        }
    }
}
