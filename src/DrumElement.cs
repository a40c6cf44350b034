using static Helper;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DrumElement
{
    public GameObject obj;
    // Фоновое изображение. Пример: Легендарное(фиолетовый) или обычное(синий)
    public Image backimg;
    public Image img;
    // Доступна ли к покупке
    public GameObject objActived;
    // Доступна ли просмотру
    public GameObject objLocked;
    // Объекты, которые включаются если остались карты для улучшения
    public GameObject objCards;
    // Количество карт
    public Text txtCardsCount;
    public Text txtDiscount;
}
