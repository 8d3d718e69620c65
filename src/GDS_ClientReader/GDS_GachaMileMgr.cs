/*
 * Loads the gacha mileage table into DataList, keyed by ID, and can dump it as text. LoadDataFile
 * and LoadDataFromMemory run the same steps over different streams: header checks, an Int32 record
 * count, then one ReadRecode call per record. ReadRecode is the only place that knows the record
 * layout, and it is the only code here that adds to DataList.
 */
namespace GDS_ClientReader
{
    using System.Collections.Generic;
    using System.IO;
    using GDS_ClientDefine;

    public class GDS_GachaMileMgr : GDS_ManagerReader
    {
        public GDS_GachaMileMgr()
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
                // Every version from 1 upward is accepted and read with the same layout; only
                // versions of 0 or below are rejected.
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
            // Layout is Int32 ID, then a length-prefixed string, then two Int32 values. ReadString
            // reads UTF-8 by default, so a 5-byte name gives 1 + 5 + 12 = 18 bytes for the record.
            GDS_GachaMile item = new GDS_GachaMile();
            item.ID = Reader.ReadInt32();
            item.InName = Reader.ReadString();
            item.ReqMile = Reader.ReadInt32();
            item.GachaItem = Reader.ReadInt32();
            this.DataList.Add(item.ID, item);
        }

        /// <summary>
        /// Writes one header line, then one GetDebugString line per record in the dictionary's
        /// enumeration order.
        /// </summary>
        public void DumpTable(string DumpBaseDir)
        {
            StreamWriter writer = new StreamWriter(DumpBaseDir + "\\GachaMile.txt");
            writer.WriteLine("-------------------------------- Dump Table = GachaMile -----------------------------------");
            foreach (KeyValuePair<int, GDS_GachaMile> pair in this.DataList)
            {
                writer.WriteLine(pair.Value.GetDebugString());
            }
            writer.Close();
        }

        public Dictionary<int, GDS_GachaMile> DataList = new Dictionary<int, GDS_GachaMile>();
    }
}
