using System;

public static class ArrayTools
{
    // удаляет указанный по индексу элемент из массива исключая существование элемента с указанным индексом
    public static void amRemoveAt<T>( ref T[] source, int index )
    {
        int length = source != null ? source.Length : 0;
        // A null or empty array, or an index past the end, leaves source unchanged.
        if ( length < 1 || index >= length ) return;

        if ( index > 0 )
            Array.Copy( source, 0, source, 0, index );

        // The tail shifts down one slot: {a,b,c,d} at index 1 becomes {a,c,d,d} before the resize
        // trims it.
        if ( index < length )
            Array.Copy( source, index + 1, source, index, length - index - 1 );

        // Every removal allocates a new array of length - 1.
        Array.Resize( ref source, length - 1 );
    }

    // добавляет элемент в массив
    public static void amAdd<T>( ref T[] source, T element )
    {
        int length = 0;

        if ( source != null ) length = source.Length;
        else source = new T[ 0 ];

        Array.Resize<T>( ref source, length + 1 );
        source[ length ] = element;
    }

    // добавляет элемент в массив (INT) и сортирует его по возрастанию
    public static void amAddUniqueSorted( ref int[] source, int element )
    {
        // Keeps the array ascending only if it was already ascending. Duplicates are rejected by a
        // full scan: inserting 6 into {2,5,9} gives {2,5,6,9}.
        int length = 0;

        if ( source != null ) length = source.Length;
        else source = new int[ 0 ];

        // пустой массив
        if ( length < 1 )
        {
            Array.Resize( ref source, 1 );
            source[ 0 ] = element;
            return;
        }

        // вставка и сортировка

        int index = length;                     // индекс в который будет вставлен элемент
        int value = 0;                          // временная величина для проверки значений
        bool instPos = false;                   // позиция вставки уже определена?

        // проверяем все элементы
        for ( int i = 0; i < length; i++ )
        {
            value = source[ i ];                // получаем значение

            // значение есть в массиве
            if ( value == element )
            {
                // вставляемый элемент уже в массиве
                // запись будет пропущена
                return;
            }

            // позиция вставки еще не определена
            if ( instPos == false )
            {
                // текущий элемент больше вставляемого
                if ( value > element )
                {
                    instPos = true;
                    // The first larger element marks the insert slot. If none is found, index
                    // stays at length and the element is appended.
                    index = i;                  // определяем позицию
                }
            }
        }

        // создаем новый массив
        Array.Resize( ref source, length + 1 );


        // если индекс записи не был определен, то вставляем после цикла
        // это произойдет, когда все элементы в массиве будут меньшими вставляемого
        if ( index < length )                   // размер массива был увеличен
        {
            // перемещаем все значения "вверх"
            for ( int i = length; i > index; i-- ) source[ i ] = source[ i - 1 ];
        }


        // перезаписываем вставленный элемент
        source[ index ] = element;
    }

    // добавляет уникальный элемент в массив (нет пересечений) (если их не нужно сортировать)
    public static void amAddUnique<T>( ref T[] source, T element )
    {
        int length = 0;

        // Equals is called on the existing entries, so for reference types they must be non-null.
        if ( source != null ) length = source.Length;
        else source = new T[ 0 ];

        // ищем если элемент в массиве
        for ( int i = 0; i < length; i++ )
        {
            // если да - пропускаем
            if ( source[ i ].Equals( element ) ) return;
        }

        // создаем новый массив на основе старого (увеличеного)
        Array.Resize( ref source, length + 1 );
        source[ length ] = element;
    }

    /// <summary>
    /// Returns a new array and leaves source untouched, so the caller must assign the result.
    /// </summary>
    public static T[] amAdd<T>( this T[] source, T element )
    {
        var length = ( source != null ) ? source.Length : 0;
        var destinationArray = new T[ length + 1 ];
        if ( source != null ) Array.Copy( source, 0, destinationArray, 0, length );
        destinationArray[ length ] = element;
        return destinationArray;
    }

    public static int amLength<T>( this T[] source )
    {
        return ( source != null ) ? source.Length : 0;
    }

    public static bool amContains<T>( this T[] source, T element )
    {
        for ( int n = source != null ? source.Length : 0, i = 0; i < n; i++ )
        {
            // Equals is called on each entry, so null entries of a reference type throw.
            if ( source[ i ].Equals( element ) ) return true;
        }

        return false;
    }
}
