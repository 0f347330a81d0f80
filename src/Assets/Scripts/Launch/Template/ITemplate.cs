/*
 * Contract for one table row: it exposes its lookup key and a per-row setup hook.
 */
namespace Assets.Scripts.Launch.Template
{
    //表格行数据接口，K为关键字类型
    internal interface ITemplate<K>
    {
        K GetKey();
        void Init();
    }
}
