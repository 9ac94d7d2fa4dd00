/*
 * Plain [Serializable] data holders for a store receipt and a Google payload, with public fields
 * and no behaviour.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

namespace FenvaZo
{
    [Serializable]
    internal class StoreReceipt
    {
        public string Store;
        public string TransactionID;
        public string Payload;
    }

    [Serializable]
    internal class GooglePayload
    {
        public string json;
        public string signature;
    }
}
