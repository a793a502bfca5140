using UnityEngine;

/// <summary>
/// Обрабатывает события тачей, при касании объекта
/// </summary>
public interface ITouchable
{
    /// <summary>
    /// Получить слой для обработки объектов при касании
    /// </summary>
    /// <returns></returns>
    int getLayer();
    /// <summary>
    /// Срабатывает при нажатии мышкой или пальцем на ITouchable
    /// </summary>
    /// <param name="sPos"></param>
    /// <param name="wPos"></param>
    /// <param name="fingerId"></param>
	void TouchBegun(Vector3 sPos, Vector3 wPos, int fingerId);
    /// <summary>
    /// Срабатывает при удержании мышкой или пальцем ITouchable
    /// </summary>
    /// <param name="sPos"></param>
    /// <param name="wPos"></param>
    /// <param name="fingerId"></param>
    /// <param name="time"></param>
    void TouchHold(Vector3 sPos, Vector3 wPos, int fingerId, float time);
    /// <summary>
    /// Срабатывает при завершении касания мышкой или пальцем ITouchable
    /// </summary>
    /// <param name="sPos"></param>
    /// <param name="wPos"></param>
    /// <param name="fingerId"></param>
    /// <param name="time"></param>
    void TouchEnd(Vector3 sPos, Vector3 wPos, int fingerId, float time);

}
