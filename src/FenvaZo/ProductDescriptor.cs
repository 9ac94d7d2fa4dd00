/*
 * Inspector-editable in-app product entry: serialized private fields hold the store identifier,
 * product type and USD price, and read-only properties expose them.
 */
using System;
using UnityEngine.Purchasing;

namespace FenvaZo
{
    [Serializable]
    public class ProductDescriptor
    {
        [UnityEngine.Tooltip("The product identifier, as entered in stores. Usually of the form com.companyname.iap.productname")]
        [UnityEngine.SerializeField]
        private string _productId;
        /// <summary>
        /// Unity Purchasing product kind, such as consumable or non-consumable.
        /// </summary>
        [UnityEngine.SerializeField]
        private ProductType _type;
        [UnityEngine.Tooltip("The real price the user is paying in USD (eg: 2.99 if the user pays 2.99$ for the product)")]
        [UnityEngine.SerializeField]
        private float _priceInUSD;

        public string ProductId => _productId;

        public ProductType Type => _type;

        public float PriceInUSD => _priceInUSD;
    }
}
