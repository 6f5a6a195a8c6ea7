/*
 * Converts message objects to and from flat byte packets by reflecting over public fields tagged
 * with JR_Field and writing them in ascending fieldIndex order. A packet is a 28-byte
 * JRCom_MessageHead followed by an optional body, and the body is DES-encrypted when the body
 * type's JR_Message attribute has encrypt set. Body types must first be registered through
 * addAssembly, which maps each messageCode to its class so deserializeBody can pick the type to
 * build. Serialization and deserialization share the same field ordering and the same per-type
 * byte layout, so the two sides stay symmetric only while both use these rules.
 */
using System;
using System.Reflection;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Collections;
using TaltaNex.Util;
using TaltaNex.NativeCode;
using UnityEngine;
namespace TaltaNex.Network
{
    /// <summary>
    /// Marks a field for wire serialization; fieldIndex sets its position among its siblings, and
    /// fieldLength is read only for byte[] fields, which are written at that fixed size.
    /// </summary>
    [AttributeUsage(
    AttributeTargets.Field)]
    public class JR_FieldAttribute : Attribute
    {
        public int fieldIndex;
        public int fieldLength;

		public JR_FieldAttribute()
		{
			fieldIndex = 0;
			fieldLength = 0;
		}
		public JR_FieldAttribute(int index, int length)
		{
            fieldIndex = index;
            fieldLength = length;
        }
    }

    /// <summary>
    /// Outer packet container; only head and message carry JR_Field, and serializeMessage writes
    /// those two itself, so the other three fields never reach the wire here.
    /// </summary>
    public class JR_Message
    {
        [JR_Field(fieldIndex = 0)]
        public JRCom_MessageHead head;

        [JR_Field(fieldIndex = 1)]
        public System.Object message;

        public JR_NetContants.MessageError messageError;
        public int retryCount;
        public DateTime m_SendTime;
    }

    /// <summary>
    /// Fixed header, 1+4+1+2+8+8+4 = 28 bytes on the wire in this field order; length holds the
    /// whole packet size, header included.
    /// </summary>
    public class JRCom_MessageHead
    {
        [JR_Field(fieldIndex = 0)]
        public byte version;
        [JR_Field(fieldIndex = 1)]
        public int length;
        [JR_Field(fieldIndex = 2)]
        public byte type;
        [JR_Field(fieldIndex = 3)]
        public Int16 reserved;
        [JR_Field(fieldIndex = 4)]
        public Int64 firstTransaction;
        [JR_Field(fieldIndex = 5)]
        public Int64 secondTransaction;
        [JR_Field(fieldIndex = 6)]
        public int code;
	}


    /// <summary>
    /// Tags a body class with its numeric messageCode; of these flags, only messageCode and encrypt
    /// are read in this code, and encrypt defaults to true.
    /// </summary>
    [AttributeUsage(
    AttributeTargets.Struct |
    AttributeTargets.Class)]
    public class JR_MessageAttribute : Attribute
    {
        public int messageCode;
        public bool encrypt;
        public bool autoRetry;
        public bool keyMessage;
        public bool waitResponse;

        public JR_MessageAttribute()
        {
            messageCode = 0;
            encrypt = true;
            autoRetry = true;
            keyMessage = false;
            waitResponse = true;
        }
    }

    /// <summary>
    /// 消息编码解码器
    /// </summary>
    public class JR_MessageCodec
    {
        /// <summary>
        /// Lazily created by getInstance on its first call; every later call returns the same
        /// codec.
        /// </summary>
        private static JR_MessageCodec m_Instance = null;
        /// <summary>
        /// Maps each messageCode to its body class; it is filled only by addAssembly, and
        /// deserializeBody fails for any code not present here.
        /// </summary>
        private Dictionary<int, System.Type> m_MessageMap;
        /// <summary>
        /// Both transforms come from the same DES provider and key, so a body encrypted here
        /// decrypts with m_DecrytoTransform.
        /// </summary>
        private ICryptoTransform m_EncrytoTransform;
        private ICryptoTransform m_DecrytoTransform;
        private JR_MessageCodec()
        {
            m_MessageMap = new Dictionary<Int32, System.Type>();
            // The key is picked once, at construction, based on whether the native helper reports
            // a dev build, so both ends must be on the same build kind to read each other's
            // bodies.
            DESCryptoServiceProvider dc = new DESCryptoServiceProvider();
            if (JR_NativeHelper.getInstance().isDevBuild())
            {
                dc.Key = Encoding.UTF8.GetBytes("DEV_KEY_");
            }
            else
            {
                dc.Key = Encoding.UTF8.GetBytes("REL_KEY_");
            }
            // With no padding, DES accepts only whole 8-byte blocks, which is why serializeMessage
            // zero-fills the body up to a multiple of 8 before encrypting.
            dc.Mode = CipherMode.ECB;
            dc.Padding = PaddingMode.None;
            m_EncrytoTransform = dc.CreateEncryptor();
            m_DecrytoTransform = dc.CreateDecryptor();
        }

        /// <summary>
        /// Creating the codec also builds the cipher, so the first call depends on JR_NativeHelper
        /// being usable.
        /// </summary>
        public static JR_MessageCodec getInstance()
        {
            if (m_Instance == null)
            {
                m_Instance = new JR_MessageCodec();
            }
            return m_Instance;
        }

        /// <summary>
        /// Registers every type in the assembly that carries JR_MessageAttribute, including
        /// attributes inherited from base types; a repeated messageCode is logged as an error and
        /// the type registered first stays.
        /// </summary>
        public void addAssembly(Assembly asm)
        {
            Type[] types = asm.GetTypes();
            foreach (Type t in types)
            {
                object[] messageAttribute = t.GetCustomAttributes(typeof(JR_MessageAttribute), true);
                if (messageAttribute != null && messageAttribute.Length > 0)
                {
                    // Only the first attribute instance is checked, so a type with several
                    // JR_Message attributes is registered under one code.
                    if (m_MessageMap.ContainsKey(((JR_MessageAttribute)messageAttribute[0]).messageCode))
                    {
                        Debug.LogError(string.Empty +
                            ((JR_MessageAttribute)messageAttribute[0]).messageCode + "," + t);
                    }
                    else
                    {
                        m_MessageMap.Add(((JR_MessageAttribute)messageAttribute[0]).messageCode, t);
                        JRLogger.getInstance().printLog("add message, code:" + ((JR_MessageAttribute)messageAttribute[0]).messageCode + ",class:" + t);
                    }
                }
            }
        }

        /// <summary>
        /// 序列化一个消息
        /// </summary>
        /// <param name="package"></param>
        /// <param name="sendDataArray"></param>
        /// <returns></returns>
		public int serializeMessage(JR_Message package, ref byte[] sendDataArray)
		{
			// Writes the header and then the body into sendDataArray starting at index 0, and
			// returns the total packet length; the header's length is reset to 28 on every call,
			// so any value set before the call is overwritten.
			try
			{
                package.head.length = 1 + 4 + 1 + 2 + 8 + 8 + 4;   //get head size
				byte[] buffer = null;
				if (package.message != null)
				{
					serializeObject(package.message, out buffer);
					object[] messageAttribute = package.message.GetType().GetCustomAttributes(typeof(JR_MessageAttribute), true);
					if(((JR_MessageAttribute)messageAttribute[0]).encrypt)
					{
						// Rounds the body up to whole DES blocks with trailing zeros, e.g. a
						// 13-byte body becomes ceil(13/8)*8 = 16 bytes, giving head.length 28+16 =
						// 44.
						byte[] encodeBuffer = new byte[(int)Math.Ceiling(buffer.Length / 8.0) * 8];
						Array.Copy(buffer, 0, encodeBuffer, 0, buffer.Length);
						buffer = m_EncrytoTransform.TransformFinalBlock(encodeBuffer, 0, encodeBuffer.Length);
					}
					package.head.length += buffer.Length;
				}

				// The check uses the full length before anything is copied, so an oversized packet
				// leaves sendDataArray untouched.
				if (package.head.length > sendDataArray.Length)
				{
					throw new Exception("package.head.length is large than send buffer:" + sendDataArray.Length);
				}
				byte[] headBuffer = null;
				// The header is serialized only after its length is final, because length is one
				// of its own serialized fields.
				serializeObject(package.head, out headBuffer);
				Array.Copy(headBuffer, 0, sendDataArray, 0, headBuffer.Length);
				if (buffer != null)
				{
					// The body goes right after the header bytes, at offset 28.
					Array.Copy(buffer, 0, sendDataArray, headBuffer.Length, buffer.Length);
				}
                return package.head.length;
            }
            catch (Exception ex)
            {
                throw new Exception("serialize message " + package.message.GetType() + " fail:" + ex.Message);
            }
        }

		/// <summary>
		/// 反序列化消息头
		/// </summary>
		/// <param name="buff"></param>
		/// <param name="head"></param>
		public void deserializeHead(byte[] buff, int offset, out JRCom_MessageHead head)
        {
            head = null;
			try
            {
				// A header always occupies exactly 28 bytes, so a buffer with fewer than 28 bytes
				// left after offset is rejected before parsing.
				if(offset + 28 > buff.Length)
				{
					throw new Exception("deserialize head length error");
				}
                object obj = null;
                // The returned end offset is ignored; the caller already knows the header ends at
                // offset+28.
                deserializeObject(buff, offset, typeof(JRCom_MessageHead), out obj);
                head = (JRCom_MessageHead)obj;
            }
            catch (Exception ex)
            {
                throw new Exception("deserialize head fail:" + ex.Message);
            }
        }

		/// <summary>
		/// 反序列化消息体
		/// </summary>
		/// <param name="buff"></param>
		public void deserializeBody(byte[] buff, int offset, int size, int messageCode, out object body)
		{
			body = null;
			System.Type type = null ;
			// The lookup runs outside the try, so an unknown code throws its own message rather
			// than the wrapped one below.
			if (!m_MessageMap.TryGetValue(messageCode, out type))
			{
                throw new Exception("deserialize " + messageCode + " Body fail: message code not defined");
            }
            try
            {
				byte[] newData = buff;
				object[] messageAttribute = type.GetCustomAttributes(typeof(JR_MessageAttribute), true);
				
				if(((JR_MessageAttribute)messageAttribute[0]).encrypt)
				{
                    // Decrypts exactly size bytes from offset into a new array; under
                    // PaddingMode.None size must be a multiple of 8, and the zero fill added on
                    // the send side stays at the tail and is simply not read by deserializeObject.
                    newData = m_DecrytoTransform.TransformFinalBlock(buff, offset, size);
                    deserializeObject(newData, 0, type, out body);
				}
				else
				{
					// Unencrypted bodies are read in place; size is not used here, so parsing
					// stops wherever the type's fields end.
					deserializeObject(buff, offset, type, out body);
				}
            }
            catch (Exception ex)
            {
                throw new Exception("deserialize " + type + " Body fail:" + ex.Source + "\n"+ ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Recursively flattens obj: tagged fields are sorted by fieldIndex and appended one after
        /// another with no field tags or separators, so the reader must walk the same type in the
        /// same order.
        /// </summary>
        private void serializeObject(System.Object obj, out byte[] serializedBuffer)
        {
            List<TempField> fieldInfoArray = new List<TempField>();
            // GetFields returns public fields in no guaranteed order, which is why the sort by
            // fieldIndex below is what fixes the wire order; List.Sort is not stable, so two
            // fields sharing an index have no defined order.
            System.Reflection.FieldInfo[] fieldArray = obj.GetType().GetFields();
            foreach (System.Reflection.FieldInfo fieldInfo in fieldArray)
            {
                object[] fieldAttribute = fieldInfo.GetCustomAttributes(typeof(JR_FieldAttribute), true);
                if (fieldAttribute == null || fieldAttribute.Length == 0
                    || !(fieldAttribute[0] is JR_FieldAttribute))
                {
                    continue;
                }
                JR_FieldAttribute attrib = fieldAttribute[0] as JR_FieldAttribute;
                TempField tf = new TempField();
                tf.attrib = attrib;
                tf.fieldInfo = fieldInfo;
                fieldInfoArray.Add(tf);
            }

            // 按字段的索引进行排序
            fieldInfoArray.Sort(new TempFieldComparer());

            // Bytes are gathered in a list and copied to an array once at the end.
            List<byte> bufferArray = new List<byte>();
            for (int i = 0; i < fieldInfoArray.Count; ++i)
            {
                TempField tf = fieldInfoArray[i];

                // Primitives, strings and byte arrays are encoded by primitiveObject2Buffer; only
                // the types it tests produce bytes.
                if (tf.fieldInfo.FieldType.IsPrimitive ||
                    tf.fieldInfo.FieldType == typeof(System.String) ||
                    tf.fieldInfo.FieldType == typeof(System.Byte[]) ||
                    tf.fieldInfo.FieldType == typeof(System.Byte[]))
                {
                    byte[] fieldBuffer = null;
                    primitiveObject2Buffer(tf.fieldInfo.GetValue(obj), tf, out fieldBuffer);
                    bufferArray.AddRange(fieldBuffer);
                }
                else if (tf.fieldInfo.FieldType == typeof(System.Collections.Generic.List<int>) ||
                    tf.fieldInfo.FieldType == typeof(System.Collections.Generic.List<Int32>))
                {
                    // Int lists are written as a 4-byte count followed by each value's 4 bytes,
                    // e.g. [7, 9] becomes 12 bytes.
                    List<byte> bufff = new List<byte>();
                    System.Collections.Generic.List<Int32> w = (System.Collections.Generic.List<Int32>)tf.fieldInfo.GetValue(obj);
                    byte[] valuelength = System.BitConverter.GetBytes(w.Count);
                    bufff.AddRange(valuelength);
                    foreach (Int32 item in w)
                    {
                        byte[] valueBytes = System.BitConverter.GetBytes(item);
                        bufff.AddRange(valueBytes);
                    }
                    bufferArray.AddRange(bufff);
                }
                else if (tf.fieldInfo.FieldType.IsGenericType
                    && tf.fieldInfo.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    // Lists of other element types write a 4-byte count and then each element
                    // serialized recursively as an object with its own tagged fields.
                    List<byte> buffList = new List<byte>();
                    System.Collections.IList valueList = (System.Collections.IList)tf.fieldInfo.GetValue(obj);
                    byte[] valuelength = System.BitConverter.GetBytes(valueList.Count);
                    buffList.AddRange(valuelength);
                    foreach (object value in valueList)
                    {
                        byte[] valueBytes = null;
                        serializeObject(value, out valueBytes);
                        buffList.AddRange(valueBytes);
                    }
                    bufferArray.AddRange(buffList);
                }
                else if (tf.fieldInfo.FieldType.IsClass == true)
                {
                    // Nested class fields are inlined, with no length prefix, at this position in
                    // the parent's bytes.
                    byte[] valueBuffer = null;
                    serializeObject(tf.fieldInfo.GetValue(obj), out valueBuffer);
                    bufferArray.AddRange(valueBuffer);
                }
            }

            serializedBuffer = bufferArray.ToArray();
        }

        /// <summary>
        /// Mirror of serializeObject: builds a new instance of type with its parameterless
        /// constructor, fills tagged fields in fieldIndex order starting at offset, and returns the
        /// offset just past the last byte consumed so callers can chain reads.
        /// </summary>
        private int deserializeObject(byte[] array, int offset, System.Type type, out System.Object obj)
        {
            List<TempField> fieldInfoArray = new List<TempField>();
            System.Reflection.FieldInfo[] fieldArray = type.GetFields();
            foreach (System.Reflection.FieldInfo fieldInfo in fieldArray)
            {
                object[] fieldAttribute = fieldInfo.GetCustomAttributes(typeof(JR_FieldAttribute), true);
                if (fieldAttribute == null
                    || fieldAttribute.Length == 0
                    || !(fieldAttribute[0] is JR_FieldAttribute))
                {
                    continue;
                }
                JR_FieldAttribute attrib = fieldAttribute[0] as JR_FieldAttribute;
                TempField tf = new TempField();
                tf.attrib = attrib;
                tf.fieldInfo = fieldInfo;
                fieldInfoArray.Add(tf);
            }

            //排序
            fieldInfoArray.Sort(new TempFieldComparer());
            // Fields without JR_Field keep whatever the constructor sets.
            obj = System.Activator.CreateInstance(type);
            for (int i = 0; i < fieldInfoArray.Count; ++i)
            {
                TempField tf = fieldInfoArray[i];

                if (tf.fieldInfo.FieldType.IsPrimitive ||
                    tf.fieldInfo.FieldType == typeof(System.String) ||
                    tf.fieldInfo.FieldType == typeof(System.Byte[]) ||
                    tf.fieldInfo.FieldType == typeof(System.Byte[]))
                {
                    System.Object sobj;
                    // Each primitive reader reports how many bytes it used, which moves offset
                    // forward to the next field.
                    int size = buffer2PrimitiveObject(array, offset, tf, out sobj);
                    offset += size;
                    tf.fieldInfo.SetValue(obj, sobj);
                }
                else if (tf.fieldInfo.FieldType.IsGenericType
                    && tf.fieldInfo.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    // Lists begin with the 4-byte element count written on the send side.
                    int size = System.BitConverter.ToInt32(array, offset);
                    offset += sizeof(Int32);
                    Type[] genericTypes = tf.fieldInfo.FieldType.GetGenericArguments();
                    Type listType = typeof(List<>).MakeGenericType(genericTypes[0]);
                    System.Collections.IList lo = (System.Collections.IList)Activator.CreateInstance(listType);
                    for (Int32 j = 0; j < size; ++j)
                    {
                        System.Object sobj;
                        // Int32 elements are read raw, matching the send side's List<int> branch;
                        // other element types are rebuilt recursively from their own tagged
                        // fields.
                        if (genericTypes[0] == typeof(Int32))
                        {
                            sobj = System.BitConverter.ToInt32(array, offset);
                            offset += sizeof(Int32);
                        }
                        else
                        {
                            // The recursive call returns the position after the element, so offset
                            // is replaced rather than added to.
                            offset = deserializeObject(array, offset, genericTypes[0], out sobj);
                        }
                        lo.Add(sobj);
                    }
                    tf.fieldInfo.SetValue(obj, lo);
                }
                else if (tf.fieldInfo.FieldType.IsClass == true)
                {
                    System.Object sobj;
                    offset = deserializeObject(array, offset, tf.fieldInfo.FieldType, out sobj);
                    tf.fieldInfo.SetValue(obj, sobj);
                }
            }

            // For a header read from offset 0, this returns 28.
            return offset;
        }

		/// <summary>
		/// Encodes one value by its declared field type and returns the byte count; numbers use
		/// BitConverter, so they go out in the host's byte order with no conversion.
		/// </summary>
		private int primitiveObject2Buffer(object obj, TempField field, out byte[] array)
        {
            array = null;
            try
            {
				// Types are tested one by one; a type matched by none of them leaves array null
				// and returns 0.
				if(field.fieldInfo.FieldType == typeof(System.Byte))
                {
                    array = new byte[1];
                    array[0] = (byte)obj;
                    return 1;
                }
				else if(field.fieldInfo.FieldType == typeof(System.Int16) || field.fieldInfo.FieldType == typeof(Int16))
                {
                    Int16 value = (System.Int16)obj;
                    array = BitConverter.GetBytes(value);
                    return 2;
                }
				else if(field.fieldInfo.FieldType == typeof(System.Int32) || field.fieldInfo.FieldType == typeof(Int32))
                {
                    Int32 value = (Int32)obj;
                    array = BitConverter.GetBytes(value);
                    return 4;
                }
                else if (field.fieldInfo.FieldType == typeof(System.UInt32))
                {
                    UInt32 value = (UInt32)obj;
                    array = BitConverter.GetBytes(value);
                    return 4;
                }
                else if (field.fieldInfo.FieldType == typeof(System.Int64) || field.fieldInfo.FieldType == typeof(Int64))
                {
                    Int64 value = (Int64)obj;
                    array = BitConverter.GetBytes(value);
                    return 8;
                }
				else if(field.fieldInfo.FieldType == typeof(System.Single))
                {
                    Single value = (Single)obj;
                    array = BitConverter.GetBytes(value);
                    return 4;
                }
				else if(field.fieldInfo.FieldType == typeof(System.Double))
                {
                    Double value = (Double)obj;
                    array = BitConverter.GetBytes(value);
                    return 8;
                }
				else if(field.fieldInfo.FieldType == typeof(System.String))
                {
		            // A null string is written as an empty string, so it arrives as "" rather than
		            // null.
		            string val = string.Empty;
                    if(obj != null)
		            {
                        val = (string)obj;
		            }
					// Strings are UTF-8 followed by a single zero byte, e.g. "ab" becomes 3 bytes;
					// the reader stops at the first zero, so a string containing a zero character
					// would be cut short on receipt.
					byte[] bytes = System.Text.Encoding.UTF8.GetBytes(val);
					array = new byte[bytes.Length + 1];
					Array.Copy(bytes, 0, array, 0, bytes.Length);
					array[bytes.Length] = 0;
                    return array.Length;
                }
				else if(field.fieldInfo.FieldType == typeof(System.Byte[]))
                {
                    byte[] bytes = (System.Byte[])obj;
					// Byte arrays take exactly fieldLength bytes: shorter input is zero-filled and
					// longer input is cut, e.g. 6 bytes into a length-4 field keep only the first
					// 4.
					array = new byte[field.attrib.fieldLength];
					if(array.Length >= bytes.Length)
					{
							Array.Copy(bytes, 0, array, 0, bytes.Length);
					}
					else
					{
						Array.Copy(bytes, 0, array, 0, array.Length);
					}
					return field.attrib.fieldLength;
                }
				else if(field.fieldInfo.FieldType == typeof(System.Byte[]))
                {
                    byte[] bytes = (Byte[])obj;
					array = new byte[field.attrib.fieldLength];
					if(array.Length >= bytes.Length)
					{
							Array.Copy(bytes, 0, array, 0, bytes.Length);
					}
					else
					{
						Array.Copy(bytes, 0, array, 0, array.Length);
					}
					return field.attrib.fieldLength;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("serialize " + field.fieldInfo.Name + " fail, " + ex.Message);
            }
            return 0;
        }

		/// <summary>
		/// Inverse of primitiveObject2Buffer: reads one value at offset by declared field type and
		/// returns how many bytes it used, so deserializeObject can advance.
		/// </summary>
		private int buffer2PrimitiveObject(byte[] valueBytes, int offset, TempField field, out object obj)
        {
            obj = null;
            try
            {
                if (field.fieldInfo.FieldType == typeof(System.Byte))
                {
                    obj = valueBytes[offset];
                    return 1;
                }
                else if (field.fieldInfo.FieldType == typeof(System.Int16) || field.fieldInfo.FieldType == typeof(Int16))
                {
                    obj = System.BitConverter.ToInt16(valueBytes, offset);
                    return 2;
                }
                else if (field.fieldInfo.FieldType == typeof(System.Int32) || field.fieldInfo.FieldType == typeof(Int32))
                {
                    obj = System.BitConverter.ToInt32(valueBytes, offset);
                    return 4;
                }
                else if (field.fieldInfo.FieldType == typeof(System.UInt32))
                {
                    obj = System.BitConverter.ToUInt32(valueBytes, offset);
                    return 4;
                }
                else if (field.fieldInfo.FieldType == typeof(System.Int64) || field.fieldInfo.FieldType == typeof(Int64))
                {
                    obj = System.BitConverter.ToInt64(valueBytes, offset);
                    return 8;
                }
                else if (field.fieldInfo.FieldType == typeof(System.Single))
                {
                    obj = System.BitConverter.ToSingle(valueBytes, offset);
                    return 4;
                }
                else if (field.fieldInfo.FieldType == typeof(System.Double))
                {
                    obj = System.BitConverter.ToDouble(valueBytes, offset);
                    return 8;
                }
                else if (field.fieldInfo.FieldType == typeof(System.String))
                {
                    List<byte> stringBytes = new List<byte>();
                    // Collects bytes up to the terminating zero.
                    while (valueBytes[offset] != '\0' && offset < valueBytes.Length)
                    {
                        byte by = valueBytes[offset];
                        stringBytes.Add(by);
                        ++offset;
                    }
                    string st = System.Text.Encoding.UTF8.GetString(stringBytes.ToArray(), 0, stringBytes.Count);
                    obj = st;
                    // The extra 1 accounts for the terminating zero, which is consumed but not
                    // added to the string.
                    return stringBytes.Count + 1;
                }
                else if (field.fieldInfo.FieldType == typeof(System.Byte[]))
                {
                    // Reads exactly fieldLength bytes, matching the fixed size written on the send
                    // side; an all-zero tail is kept as part of the array.
                    byte[] valueArray = new byte[field.attrib.fieldLength];
                    Array.Copy(valueBytes, offset, valueArray, 0, valueArray.Length);
                    obj = valueArray;
                    return valueArray.Length;
                }
                else if (field.fieldInfo.FieldType == typeof(System.Byte[]))
                {
                    
                    byte[] valueArray = new byte[field.attrib.fieldLength];
                    Array.Copy(valueBytes, offset, valueArray, 0, valueArray.Length);
                    obj = valueArray;
                    return valueArray.Length;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("deserialize " + field.fieldInfo.Name + " fail, " + ex.Message);
            }
            return 0;
        }

        /// <summary>
        /// Logs bytes as lowercase hex without zero padding, e.g. 0x0A prints as "a" and 0xFF as
        /// "ff", separated by spaces.
        /// </summary>
        private void printHex(byte[] hex)
        {
            System.Text.StringBuilder resultBuilder = new System.Text.StringBuilder();
            foreach (byte hb in hex)
            {
                resultBuilder.Append(hb.ToString("x"));
                resultBuilder.Append(" ");
            }
            JRLogger.getInstance().printLog(resultBuilder.ToString());
        }
    }
    /// <summary>
    /// Orders TempBuffer items by ascending fieldIndex using subtraction, the same rule
    /// TempFieldComparer applies to attributes.
    /// </summary>
    internal class TempBufferComparer : System.Collections.Generic.IComparer<TempBuffer>
    {
        public int Compare(TempBuffer x, TempBuffer y)
        {
            return x.fieldIndex - y.fieldIndex;
        }
    }

    /// <summary>
    /// Sorts fields by ascending fieldIndex; with the small indexes used on these fields, the
    /// subtraction cannot overflow.
    /// </summary>
    internal class TempFieldComparer : System.Collections.Generic.IComparer<TempField>
    {
        public int Compare(TempField x, TempField y)
        {
            return x.attrib.fieldIndex - y.attrib.fieldIndex;
        }
    }

    /// <summary>
    /// Pairs a field index with its encoded bytes.
    /// </summary>
    internal class TempBuffer
    {
        public int fieldIndex;
        public byte[] fieldData;
    }
    /// <summary>
    /// 临时对象，用来反射传递字段属性
    /// </summary>
    internal class TempField
    {
        public JR_FieldAttribute attrib;
        public System.Reflection.FieldInfo fieldInfo;
    }
}
