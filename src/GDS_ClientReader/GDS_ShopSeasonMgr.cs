/*
 * Loads the shop season table into DataList, keyed by ID, and can dump it as text. Both loaders
 * validate a 0x13ea Int16 tag and an Int16 version of at least 1, read an Int32 record count, and
 * run ReadRecode that many times. ReadRecode decodes one season, with its type, two shop IDs and
 * start and end times, and adds it to DataList.
 */
namespace GDS_ClientReader
{
    using System.Collections.Generic;
    using System.IO;
    using GDS_ClientDefine;

    public class GDS_ShopSeasonMgr : GDS_ManagerReader
    {
        public GDS_ShopSeasonMgr()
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
            // Fixed part is Int32, Int16, Int32, Int32 (14 bytes), followed by two length-prefixed
            // strings.
            GDS_ShopSeason item = new GDS_ShopSeason();
            item.ID = Reader.ReadInt32();
            // The cast accepts any Int16, including values with no named GDE_ShopSeasonType
            // member.
            item.SeasonType = (GDE_ShopSeasonType) Reader.ReadInt16();
            item.ShopID1 = Reader.ReadInt32();
            item.ShopID2 = Reader.ReadInt32();
            // StartTime and EndTime are kept as raw strings, and no date parsing happens here.
            item.StartTime = Reader.ReadString();
            item.EndTime = Reader.ReadString();
            this.DataList.Add(item.ID, item);
        }

        /// <summary>
        /// Writes a header line, then each record's GetDebugString in the dictionary's enumeration
        /// order.
        /// </summary>
        public void DumpTable(string DumpBaseDir)
        {
            StreamWriter writer = new StreamWriter(DumpBaseDir + "\\ShopSeason.txt");
            writer.WriteLine("-------------------------------- Dump Table = ShopSeason -----------------------------------");
            foreach (KeyValuePair<int, GDS_ShopSeason> pair in this.DataList)
            {
                writer.WriteLine(pair.Value.GetDebugString());
            }
            writer.Close();
        }

        public Dictionary<int, GDS_ShopSeason> DataList = new Dictionary<int, GDS_ShopSeason>();
    }
}
