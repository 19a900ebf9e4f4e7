using System.IO;

namespace Qualetec.PartsTrader.Api.Utilities.Json
{
    ///<summary>Interface for serializing and deserializing data</summary>
    public interface ISerializer
    {
        /// <summary>Mime-type that the serializer supports</summary>
        string Format {get; }

        /// <summary>Object to serialize</summary>
        void Serialize(object obj, Stream target);
        /// <summary>Serializes the object to a string</summary>
        /// <param name="obj">Object to serialize</param>
        string Serialize(object obj);
        ///<summary>Deserializes the string to an object</summary>
        ///<typeparam name="T">Type of object to deserialize</typeparam>
        /// <param name="input">String to deserialize</param>
        T Deserialize<T>(string input);
        ///<summary>Deserializes an object from a stream</summary>
        ///<typeparam name="T">Type of object to deserialize</typeparam>
        /// <param name="input">Stream</param>
        T Deserialize<T>(Stream input);
    }
}
