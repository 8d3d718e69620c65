/*
 * Parses a binary table into DataList, one entry per record keyed by ID. LoadDataFile and
 * LoadDataFromMemory run the same header check (type tag 5098, version at least 1) and read an
 * Int32 count. They then call ReadRecode per record on one BinaryReader. A record holds 58 fixed
 * bytes, two of them booleans, plus three length-prefixed strings, and is read field by field in
 * stored order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_ShopMgr : GDS_ManagerReader
    {

         /// <summary>
         /// A duplicate ID aborts the load with ArgumentException partway through, and the records
         /// already added stay.
         /// </summary>
         public Dictionary<int,GDS_ClientDefine.GDS_Shop>  DataList = new Dictionary< int , GDS_ClientDefine.GDS_Shop >();


        public GDS_ShopMgr()
        {                  
        }

        public override void  LoadDataFile(String DataFilePath)
        {
            FileStream _fs = File.Open(DataFilePath, FileMode.Open);
            BinaryReader _reader = new BinaryReader(_fs);

            int FileType = (int)_reader.ReadInt16();

            if (FileType != 5098)
            {
                 throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
           

            int Version = (int)_reader.ReadInt16();

            if (Version < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            
            int ItemCount = _reader.ReadInt32();
            
            for (int i = 0; i < ItemCount; i++) ReadRecode(_reader);


            _reader.Close();

        }

        public override void  LoadDataFromMemory(Byte[] bytes)
        {
            MemoryStream _ms = new MemoryStream(bytes);
            BinaryReader _reader = new BinaryReader(_ms);

            int FileType = (int)_reader.ReadInt16();

            if (FileType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }


            int Version = (int)_reader.ReadInt16();

            if (Version < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            int ItemCount = _reader.ReadInt32();
            
            for (int i = 0; i < ItemCount; i++) ReadRecode(_reader);


            _reader.Close();

        }

        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_Shop _Info= new GDS_ClientDefine.GDS_Shop();
            _Info.ID = Reader.ReadInt32();
            _Info.InName = Reader.ReadString();
            _Info.Category = (GDE_ShopCategoryType)Reader.ReadInt16();
            // The short-to-enum casts do not validate, so a number with no defined member is
            // stored unchanged.
            _Info.PriceType = (GDE_PriceType)Reader.ReadInt16();
            _Info.Price = Reader.ReadInt32();
            _Info.DiscountRate = Reader.ReadInt32();
            // Because BillingCode is variable-length, it shifts the position of every later field
            // by its own length plus its prefix.
            _Info.BillingCode = Reader.ReadString();
            _Info.GoodsType = (GDE_ShopGoodsType)Reader.ReadInt16();
            _Info.GoodsID = Reader.ReadInt32();
            _Info.BonusValue = Reader.ReadInt32();
            _Info.LimitGroupID = Reader.ReadInt32();
            _Info.WeeklyLimit = Reader.ReadInt32();
            _Info.MonthlyLimit = Reader.ReadInt32();
            _Info.EventLimit = Reader.ReadInt32();
            _Info.AccountLimit = Reader.ReadInt32();
            _Info.FreeCycle = Reader.ReadInt32();
            // Loading does not filter on this flag, so disabled entries are added to DataList like
            // any other.
            _Info.Disable = Reader.ReadBoolean();
            _Info.Icon = Reader.ReadString();
            _Info.SaleType = (GDE_ShopSaleType)Reader.ReadInt16();
            // DailyLimit is stored after SaleType, apart from the other limits, and has to be read
            // here to keep the order.
            _Info.DailyLimit = Reader.ReadInt32();
            // Example: with InName of 6, BillingCode of 4 and Icon of 10 ASCII characters, a
            // record takes 58 + 7 + 5 + 11 = 81 bytes.
            _Info.FirstPay = Reader.ReadBoolean();

            
            DataList.Add( _Info.ID, _Info);
        }
    

        public void DumpTable( string DumpBaseDir)
        {
            // Creates or replaces Shop.txt in DumpBaseDir.
            StreamWriter _writer = new StreamWriter(DumpBaseDir + @"\Shop.txt");
            _writer.WriteLine("-------------------------------- Dump Table = Shop -----------------------------------"); 
            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_Shop> item in DataList)
            {
                _writer.WriteLine(item.Value.GetDebugString() );                               
            }     
            _writer.Close();
        }     
    }
}
