/*
 * Loads the guild attendance check table into DataList, keyed by record ID, and can write it back
 * out as text. Both loaders run the same steps. They check an Int16 type tag that must equal
 * 0x13ea and an Int16 version of at least 1, read an Int32 record count, then call ReadRecode that
 * many times on the same reader. ReadRecode decodes one record in a fixed field order and adds it
 * to DataList. DumpTable only reads DataList, so it writes just the header line until a load has
 * run.
 */
namespace GDS_ClientReader
{
    using System.Collections.Generic;
    using System.IO;
    using GDS_ClientDefine;

    public class GDS_Check_Attendance_GuildMgr : GDS_ManagerReader
    {
        public GDS_Check_Attendance_GuildMgr()
        {
        }

        public override void LoadDataFile(string DataFilePath)
        {
            BinaryReader reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));
            // A mismatched tag stops the load before any record is read or added.
            if (reader.ReadInt16() != 0x13ea)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
            if (reader.ReadInt16() < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            // A count of zero or below skips the loop and leaves DataList as it was.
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
            // Field order must match the stored layout exactly: Int32, length-prefixed string,
            // Int32, Int16, Int32, Int16, Int32. That is 20 fixed bytes plus the string.
            GDS_Check_Attendance_Guild item = new GDS_Check_Attendance_Guild();
            item.ID = Reader.ReadInt32();
            item.InName = Reader.ReadString();
            item.Member = Reader.ReadInt32();
            item.RewardType1 = (GDE_RewardType) Reader.ReadInt16();
            item.RewardValue1 = Reader.ReadInt32();
            item.RewardType2 = (GDE_RewardType) Reader.ReadInt16();
            item.RewardValue2 = Reader.ReadInt32();
            // Dictionary.Add throws on a repeated ID, so a file with duplicate IDs, or a second
            // load into the same instance, fails partway through.
            this.DataList.Add(item.ID, item);
        }

        public void DumpTable(string DumpBaseDir)
        {
            StreamWriter writer = new StreamWriter(DumpBaseDir + "\\Check_Attendance_Guild.txt");
            writer.WriteLine("-------------------------------- Dump Table = Check_Attendance_Guild -----------------------------------");
            foreach (KeyValuePair<int, GDS_Check_Attendance_Guild> pair in this.DataList)
            {
                writer.WriteLine(pair.Value.GetDebugString());
            }
            writer.Close();
        }

        public Dictionary<int, GDS_Check_Attendance_Guild> DataList = new Dictionary<int, GDS_Check_Attendance_Guild>();
    }
}
