/*
 * Adds no typed properties, so fields are reached through the base class's GetValue, ToFieldArray
 * or ToString.
 */
using RecordModel;

namespace GenericModel
{
  internal class GenericRecord : RecordBase
  {
  }
}
