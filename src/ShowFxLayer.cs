using UnityEngine;

public enum ShowFxLayer
{
	Start 				= 0,	// Начало
	FloorFance			= 1,	// Слой для пола и заборов
	First				= 2,	// Первый слой (низинные объекты)
	End					= 3 	// Конец
}
