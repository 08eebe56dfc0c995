namespace PurchaseEngine
{
    /// <summary>
    /// アプリ内購入のデータ。このデータを以ってダイヤの購入とする。
    /// </summary>
    public class Purchase
    {
        /// <summary> ダイヤ加算明細のID。ダイヤパックへのID。 </summary>
        public int DPointId { get; set; }

        /// <summary> ダイヤ加算の処理ID。トランザクション。 </summary>
        public int DPointTransaction { get; set; }

        /// <summary> ストアの商品ID。 </summary>
        public string ProductId { get; set; }

        /// <summary> 購入個数。未使用。 </summary>
        public int Quantity { get; set; }

        /// <summary> ストアのトランザクション。未使用。 </summary>
        public string StoreTransaction { get; set; }

        /// <summary> ストアのレシート。未使用。 </summary>
        public string Receipt { get; set; }

        /// <summary> 購入データの状態。 </summary>
        public string State { get; set; }

        /// <summary> ストアの注文番号。 </summary>
        public string OrderId { get; set; }

        /// <summary> ストアの署名。 </summary>
        public string Signature { get; set; }

        /// <summary> ストアから渡されたデータ。 </summary>
        public string Data { get; set; }

        /// <summary> 購入データの一意キー。 </summary>
        public string Key { get { return OrderId; } }

        /// <summary>
        /// MessagePackにシリアライズされたデータを取得します。
        /// </summary>
        /// <returns></returns>
        public byte[] ToMsgPack()
        {
            // Packs this object with MsgPack's reflection packer, so every public property here is
            // part of the stored format; renaming or removing one changes what Unpack can read
            // back.
            var packer = new MsgPack.ObjectPacker();
            return packer.Pack(this);
        }

        /// <summary>
        /// MessagePackから購入データを生成します。
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        static public Purchase Unpack(byte[] bytes)
        {
            // Bytes must come from ToMsgPack on this same type; Key is read-only (derived from
            // OrderId) and so has no setter to restore.
            var packer = new MsgPack.ObjectPacker();
            return packer.Unpack<Purchase>(bytes);
        }
    }
}
