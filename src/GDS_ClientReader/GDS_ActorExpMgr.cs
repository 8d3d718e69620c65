/*
 * Reads a binary table of experience rows from a file path or a byte array into DataList, keyed by
 * each row's ID, and can write the loaded rows out as text. Both loaders check the same 8-byte
 * header: a 16-bit mark that must equal 5098, a 16-bit version of at least 1, and a 32-bit row
 * count. They then hand the open reader to ReadRecode once per row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_ActorExpMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Filled in place and never cleared, so a second load adds to the rows already held.
        /// </summary>
        public Dictionary<Int32, GDS_ActorExp> DataList = new Dictionary<Int32, GDS_ActorExp>();

        public GDS_ActorExpMgr()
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

            // A count of zero or less skips the loop and leaves DataList unchanged. A count larger
            // than the rows present ends in an EndOfStreamException partway through a row.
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
            GDS_ActorExp NewData = new GDS_ActorExp();

            // Each row is four little-endian Int32 values, 16 bytes in this order. For example, 3
            // rows make an 8 + 3 × 16 = 56 byte source.
            NewData.ID= Reader.ReadInt32();
            NewData.ExpTableID= Reader.ReadInt32();
            NewData.ActorLevel= Reader.ReadInt32();
            NewData.Exp= Reader.ReadInt32();

            // Dictionary.Add throws on a repeated ID, including an ID kept from an earlier load.
            DataList.Add(NewData.ID, NewData);
        }


        public void DumpTable(string DumpBaseDir)
        {
            // Creates or overwrites ActorExp.txt in the given folder and writes one line per row
            // in the dictionary's enumeration order.
            StreamWriter DumpFile = new StreamWriter(DumpBaseDir + "\\" + "ActorExp" + ".txt");
            DumpFile.WriteLine("-------------------------------- Dump Table = ActorExp" + " -----------------------------------");

            foreach (KeyValuePair<Int32, GDS_ActorExp> Data1 in DataList)
            {
                DumpFile.WriteLine(Data1.Value.GetDebugString());
            }

            DumpFile.Close();
        }
    }
}
