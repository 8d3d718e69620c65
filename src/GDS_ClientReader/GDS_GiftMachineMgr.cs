/*
 * Builds the gift machine table in DataList, keyed by ID, from a binary file or byte array, and
 * can dump it to text. Each loader validates the 0x13ea type tag and a version of at least 1,
 * reads an Int32 count, and calls ReadRecode once per record. ReadRecode reads the fields in
 * stored order and adds the result to DataList. That dictionary is the state shared with
 * DumpTable.
 */
namespace GDS_ClientReader
{
    using System.Collections.Generic;
    using System.IO;
    using GDS_ClientDefine;

    public class GDS_GiftMachineMgr : GDS_ManagerReader
    {
        public GDS_GiftMachineMgr()
        {
        }

        public override void LoadDataFile(string DataFilePath)
        {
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
            // A stream that ends before the counted records are read makes BinaryReader throw
            // EndOfStreamException.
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
            // Each record is a fixed 14 bytes (Int32, Int16, Int32, Int32), so a count of 10 needs
            // 8 + 140 = 148 bytes.
            GDS_GiftMachine item = new GDS_GiftMachine();
            item.ID = Reader.ReadInt32();
            // The cast does not check that the Int16 names a defined GDE_RewardType member, so
            // unknown values are stored as they are.
            item.RewardType = (GDE_RewardType) Reader.ReadInt16();
            item.RewardValue = Reader.ReadInt32();
            item.RewardCount = Reader.ReadInt32();
            this.DataList.Add(item.ID, item);
        }

        public void DumpTable(string DumpBaseDir)
        {
            StreamWriter writer = new StreamWriter(DumpBaseDir + "\\GiftMachine.txt");
            writer.WriteLine("-------------------------------- Dump Table = GiftMachine -----------------------------------");
            foreach (KeyValuePair<int, GDS_GiftMachine> pair in this.DataList)
            {
                writer.WriteLine(pair.Value.GetDebugString());
            }
            writer.Close();
        }

        public Dictionary<int, GDS_GiftMachine> DataList = new Dictionary<int, GDS_GiftMachine>();
    }
}
