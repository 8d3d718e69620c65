/*
 * Keeps protocol ids per protobuf message type in static generic classes, so each type T carries
 * its own three ids with no lookup table. SetPair must run before lookups; an unregistered type
 * reads as 0. The extension methods let a message instance ask for its ids.
 */
namespace ProtoNet {

	public static class ProtoTypeId {

        /// <summary>
        /// Each closed TypeId&lt;T&gt; has its own statics, so a lookup is a single field read.
        /// </summary>
        public static class TypeId<T> where T : ProtoBuf.IExtensible {
            /// <summary>
            /// The type's own id; _reqId and _resId are the request and response ids of the pair it
            /// belongs to.
            /// </summary>
            static int _id;
            static int _reqId;
            static int _resId;

            public static int GetId() {
                return _id;
            }

            public static int GetReqId() {
                return _reqId;
            }

            public static int GetResId() {
                return _resId;
            }

            public static void SetId(int id) {
                _id = id;
                _reqId = id;
                _resId = id;
            }

            public static void SetId(int id, int reqId, int resId) {
                _id = id;
                _reqId = reqId;
                _resId = resId;
            }
        }

        /// <summary>
        /// TのタイプIDを取得する。ulong型はKeyが重複するので使わないこと。
        /// PolGateに登録するTYPE IDと同じものを入れること。
        /// </summary>
		public static int GetId<T>() where T : ProtoBuf.IExtensible {
			return TypeId<T>.GetId();
		}

        /// <summary>
        /// TのタイプIDを取得する。ulong型はKeyが重複するので使わないこと。
        /// </summary>
		public static int GetReqId<T>() where T : ProtoBuf.IExtensible {
			return TypeId<T>.GetReqId();
		}
		
        /// <summary>
        /// TのタイプIDを取得する。ulong型はKeyが重複するので使わないこと。
        /// </summary>
		public static int GetResId<T>() where T : ProtoBuf.IExtensible {
			return TypeId<T>.GetResId();
		}

        /// <summary>
        /// TのタイプIDを登録する。
        /// PolGateに登録するTYPE IDと同じものを入れること。
        /// </summary>
		public static void SetPair<T>(int id) where T : ProtoBuf.IExtensible {
            TypeId<T>.SetId(id);
		}

        /// <summary>
        /// TのタイプIDを登録する。
        /// </summary>
		public static void SetPair<T>(int id, int reqId, int resId) where T : ProtoBuf.IExtensible {
            TypeId<T>.SetId(id, reqId, resId);
		}

        /// <summary>
        /// TのタイプIDを登録する。
        /// PolGateに登録するTYPE IDと同じものを入れること。
        /// </summary>
		public static void SetPair<TReq, TRes>(int id) where TReq : ProtoBuf.IExtensible where TRes : ProtoBuf.IExtensible {
			// Both types get the same id in all three slots; a later SetPair for either type
			// overwrites it.
			TypeId<TReq>.SetId(id);
			TypeId<TRes>.SetId(id);
		}

        /// <summary>
        /// With reqId 100 and resId 101, TReq's own id is 100 and TRes's is 101, and both report
        /// request 100 and response 101.
        /// </summary>
        public static void SetPair<TReq, TRes>(int reqId, int resId) where TReq : ProtoBuf.IExtensible where TRes : ProtoBuf.IExtensible {
            TypeId<TReq>.SetId(reqId, reqId, resId);
            TypeId<TRes>.SetId(resId, reqId, resId);
        }
    }

	/// <summary>
	/// IExtensible拡張メソッド
	/// </summary>
	public static class ProtoTypeExtention {
		/// <summary>
		/// Uses the compile-time type T, not the runtime type of obj, which is unused; an instance
		/// typed only as IExtensible reads that interface's entry.
		/// </summary>
		public static int GetProtocolId<T>(this T obj) where T : ProtoBuf.IExtensible {
			return ProtoTypeId.GetId<T>();
		}

		public static int GetProtocolIdReq<T>(this T obj) where T : ProtoBuf.IExtensible {
			return ProtoTypeId.GetReqId<T>();
		}

		public static int GetProtocolIdRes<T>(this T obj) where T : ProtoBuf.IExtensible {
			return ProtoTypeId.GetResId<T>();
		}
	}
}
