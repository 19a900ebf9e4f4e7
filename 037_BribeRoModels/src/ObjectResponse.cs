/*
 * A generic reply wrapper that pairs a typed Result with the inherited error field.
 */
namespace BribeRo.Models
{
    public class ObjectResponse<T> : ResponseBase
    {
        public T Result { get; set; } 
    }
        
}
