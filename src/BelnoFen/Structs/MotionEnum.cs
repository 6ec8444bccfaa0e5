/*
 * Small enums for rotation direction, input or output IO, and AND/OR combining of IO conditions.
 */
namespace BelnoFen.Structs
{
    public enum Direction
    {
     CW=0,
     CCW,
    }
    public enum IOType
    {
        Input = 0, Output
    }

    public enum IoLogic
    {
        And = 0, Or = 1
    }
      
}
