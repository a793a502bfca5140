public interface PoolObjectInitializer
{
    /// <summary>
    /// Метод вызывается при чтении объекта из пула
    /// </summary>
    void Init();

    /// <summary>
    /// Метод вызывается при добавлении объекта в пул
    /// </summary>
    void Deinit();
}
