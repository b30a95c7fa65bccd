/*
 * Contract for objects that save to a string and reload under a key.
 */
namespace NodeCanvas
{
    interface ISavable
    {
        string saveKey { get; }
        string Save();
        bool Load();
    }
}
