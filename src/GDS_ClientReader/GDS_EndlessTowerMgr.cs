/*
 * Reads the endless tower table into DataList, keyed by ID, from either a file path or a byte
 * array, and dumps it to a text file. The two loaders differ only in their source stream. Each
 * checks an Int16 tag of 0x13ea and an Int16 version of at least 1, reads an Int32 count, then
 * passes the reader to ReadRecode once per record. Nothing clears DataList, so records accumulate
 * across loads.
 */
namespace GDS_ClientReader
{
    using System.Collections.Generic;
    using System.IO;
    using GDS_ClientDefine;

    public class GDS_EndlessTowerMgr : GDS_ManagerReader
    {
        public GDS_EndlessTowerMgr()
        {
        }

        public override void LoadDataFile(string DataFilePath)
        {
            // File.Open with FileMode.Open throws if the path does not exist, and no record is
            // added in that case.
            BinaryReader reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));
            if (reader.ReadInt16() != 0x13ea)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
            if (reader.ReadInt16() < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            int num = reader.ReadInt32();
            int num2 = 0;
            while (num2 < num)
            {
                this.ReadRecode(reader);
                num2++;
            }
            reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(bytes));
            if (reader.ReadInt16() != 0x13ea)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
            if (reader.ReadInt16() < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            int num = reader.ReadInt32();
            int num2 = 0;
            while (num2 < num)
            {
                this.ReadRecode(reader);
                num2++;
            }
            reader.Close();
        }

        private void ReadRecode(BinaryReader Reader)
        {
            // Each record is a fixed 17 bytes: four Int32 values (ID and three map IDs) followed
            // by a one-byte Boolean. A count of 3 therefore needs 8 header bytes plus 51 record
            // bytes.
            GDS_EndlessTower item = new GDS_EndlessTower();
            item.ID = Reader.ReadInt32();
            item.NormalMapID = Reader.ReadInt32();
            item.HardMapID = Reader.ReadInt32();
            item.HellMapID = Reader.ReadInt32();
            item.IsBoss = Reader.ReadBoolean();
            this.DataList.Add(item.ID, item);
        }

        public void DumpTable(string DumpBaseDir)
        {
            // The path is joined with a backslash, and StreamWriter replaces any existing file
            // with that name.
            StreamWriter writer = new StreamWriter(DumpBaseDir + "\\EndlessTower.txt");
            writer.WriteLine("-------------------------------- Dump Table = EndlessTower -----------------------------------");
            foreach (KeyValuePair<int, GDS_EndlessTower> pair in this.DataList)
            {
                writer.WriteLine(pair.Value.GetDebugString());
            }
            writer.Close();
        }

        public Dictionary<int, GDS_EndlessTower> DataList = new Dictionary<int, GDS_EndlessTower>();
    }
}
