/// <summary>
/// Implemented by pooled objects; ObjectPooling calls OnObjectSpawn each time one is taken from the
/// pool, after it is placed and activated.
/// </summary>
public interface IPooledObject
{
    void OnObjectSpawn();
}
