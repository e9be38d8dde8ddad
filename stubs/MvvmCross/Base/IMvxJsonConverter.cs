// Stand-in for MvvmCross (core): the JSON converter contract (the Json plugin implements it).
namespace MvvmCross.Base
{
    public interface IMvxJsonConverter
    {
        T DeserializeObject<T>(string inputText);
    }
}
