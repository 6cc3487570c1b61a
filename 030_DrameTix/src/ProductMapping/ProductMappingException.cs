/*
 * Reports that an instrument could not be mapped to a product key.
 */
using DrameTix.Instruments;
using System;

namespace ProductMapping
{
    class ProductMappingException : Exception
    {
        public ProductMappingException(string message)
          : base(message)
        {
        }
    }
}
