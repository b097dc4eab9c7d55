/*
 * Turns a fixed-length string into a list of objects of a ListElementBase subclass, and back
 * again. Parse cuts the string into equal chunks and builds one element per chunk through its
 * parameterless constructor. Each element parses and validates itself, and Parse can stamp a
 * running id on a named property. Convert joins each element's ToServerString output. The list is
 * created with the exact element type, so callers get a List of that type, returned as object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    public class ObjectListFormatter : BasicArgumentFormatter
    {
        /// <summary>
        /// Number of characters one element occupies in the data string.
        /// </summary>
        protected int ObjectChunkSize { get; set; }
        /// <summary>
        /// Chunk text that marks the end of the list; null turns that check off.
        /// </summary>
        protected string EmptyChunkValue { get; set; }
        protected Type ListElementType { get; set; }
        /// <summary>
        /// When true, Parse writes IdBase plus the element's position into the property named by
        /// IdProrpertyName.
        /// </summary>
        protected bool SetIdPropertyByIndex { get; set; }
        protected int IdBase { get; set; }
        protected string IdProrpertyName { get; set; }

        public ObjectListFormatter(int order, int length, Type listElementType, int objectChunkSize)
            : this(order, length, listElementType, objectChunkSize, null, false, 0, null)
        {

        }

        public ObjectListFormatter(int order, int length, Type listElementType, int objectChunkSize, string emptyChunkValue)
            : this(order, length, listElementType, objectChunkSize, emptyChunkValue, false, 0, null)
        {

        }

        public ObjectListFormatter(int order, int length, Type listElementType, int objectChunkSize,
                                   bool setIdPropertyByIndex, int idBase, string idPropertyName) :
            this(order, length, listElementType, objectChunkSize, null,setIdPropertyByIndex, idBase, idPropertyName) { }

        public ObjectListFormatter(int order, int length, Type listElementType, int objectChunkSize,string emptyChunkValue,
                                   bool setIdPropertyByIndex, int idBase, string idPropertyName) : base(order, length, false)
        {
            // IsSubclassOf is false for ListElementBase itself, so only derived types pass. Parse
            // also needs the type to have a public parameterless constructor for
            // Activator.CreateInstance.
            if (!listElementType.IsSubclassOf(typeof(ListElementBase)))
            {
                throw new ArgumentException("The listElementType parameter must be a subclass of ListElementBase");
            }

            ListElementType = listElementType;
            ObjectChunkSize = objectChunkSize;
            EmptyChunkValue = emptyChunkValue;
            SetIdPropertyByIndex = setIdPropertyByIndex;
            IdBase = idBase;
            IdProrpertyName = idPropertyName;
        }

        public override Object Parse(string data)
        {
            // The data must match Length exactly, so a short or padded string is rejected before
            // any chunking.
            if (string.IsNullOrEmpty(data) || data.Length != this.Length)
            {
                throw new ArgumentException(
                    "The \"data\" parameter is null, empty of its length doesn't match the expected length value");
            }

            // Integer division drops a trailing partial chunk. With Length 22 and ObjectChunkSize
            // 5 there are four chunks, and the last two characters are ignored. A chunk size of
            // zero throws DivideByZeroException.
            var allObjects = (from i in Enumerable.Range(0, data.Length / ObjectChunkSize)
                              select data.Substring(i * ObjectChunkSize, ObjectChunkSize));

            var objList = CreateTypeList(ListElementType);

            var idIndex = IdBase;
            foreach (var objectString in allObjects)
            {
                // The first chunk equal to EmptyChunkValue ends the list, so later chunks are not
                // read even if they hold data.
                if (EmptyChunkValue != null && objectString == EmptyChunkValue)
                {
                    break;
                }
                var newObj = (ListElementBase)Activator.CreateInstance(ListElementType);
                newObj.Parse(objectString);
                newObj.ValidateArguments();

                if (this.SetIdPropertyByIndex)
                {
                    // With IdBase 1, the first three elements get ids 1, 2 and 3. The named
                    // property must exist and accept an int; otherwise GetProperty returns null
                    // and this call throws.
                    ListElementType.GetProperty(IdProrpertyName).SetValue(newObj, idIndex, null);
                }

                objList.Add(newObj);

                idIndex++;
            }
       
            return objList;
        }

        public override string Convert(object data)
        {

            var tmp = data as IEnumerable<ListElementBase>;
            // Generic covariance lets a List of any ListElementBase subclass pass this check.
            if (!(data is IEnumerable<ListElementBase>))
            {
                throw new ArgumentException(String.Format(
                    "The \"data\" parameter's expected type is IList<{0}>, given type is {1}", ListElementType,
                    data.GetType()));
            }
            var res = new System.Text.StringBuilder();
            // The output is each element's ToServerString in order. Nothing pads it back to Length
            // or appends EmptyChunkValue.
            foreach (var e in tmp)
            {
                res.Append(e.ToServerString());
            }
            return res.ToString();
        }

        private static IList CreateTypeList(Type type)
        {
            // Builds List<T> for the runtime element type through reflection, so the returned list
            // is typed, not a list of the base class.
            return (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
        }
    }
}
