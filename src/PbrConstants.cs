/*
 * Defines static lookup data for eight one-byte device type codes. PbrTypeCollection gives each
 * code a display name, eight dictionaries list the register entries for each type, and
 * PbrRegCollection links each code to its register dictionary. A caller with a type code reads the
 * name from PbrTypeCollection and the table from PbrRegCollection, then picks an entry by its
 * small integer key. Each entry pairs a list of 16-bit values in the 0xC002 to 0xC040 range with a
 * type constant from Constants, a short label and a longer text. All dictionaries are built once,
 * in the order they appear, when the class is first used.
 */
using System;
using System.Collections.Generic;
using GatewaySvc.Helpers;

namespace GatewaySvc
{
    /// <summary>
    /// Every member is static and is built during type initialization. If any dictionary
    /// initializer throws, for example on a duplicate key, the class fails to initialize and every
    /// later access to it throws TypeInitializationException. The readonly modifier only fixes
    /// which dictionary object each field refers to. Entries can still be added, removed or
    /// replaced at run time. PbrRegCollection holds the same objects as the per-type fields, so
    /// such a change is seen through both paths.
    /// </summary>
    public static class PbrConstants
    {
        /// <summary>
        /// Type code of the 2ir variant, used as a key in PbrTypeCollection and PbrRegCollection.
        /// Because it is const, its value is copied into each assembly that reads it at compile
        /// time. A change therefore takes effect there only after those assemblies are rebuilt. In
        /// this group each 3-variant code is exactly one less than its 2-variant partner: 0xBA
        /// here, 0xB9 on the next line.
        /// </summary>
        public const Byte PbrType2ir = 0xBA;
        /// <summary>
        /// Type code of the 3ir variant, one below 0xBA. It selects Pbr3irRegCollection, which has
        /// three more entries than Pbr2irRegCollection.
        /// </summary>
        public const Byte PbrType3ir = 0xB9;
        /// <summary>
        /// Type code of the 2i variant. PbrRegCollection maps it to Pbr2iRegCollection, which at 24
        /// entries is the shortest table here.
        /// </summary>
        public const Byte PbrType2i = 0xCC;
        /// <summary>
        /// Type code of the 3i variant, 0xCC minus one. Its table, Pbr3iRegCollection, has 27
        /// entries.
        /// </summary>
        public const Byte PbrType3i = 0xCB;
        /// <summary>
        /// Type code of the 2imbd variant, mapped to Pbr2imbdRegCollection. That is the table whose
        /// words run without a gap from 0xC002 to 0xC024.
        /// </summary>
        public const Byte PbrType2imbd = 0xC3;
        /// <summary>
        /// Type code of the 3imbd variant, one below 0xC3. It selects Pbr3imbdRegCollection.
        /// </summary>
        public const Byte PbrType3imbd = 0xC2;
        /// <summary>
        /// Type code of the 2imdt variant, mapped to Pbr2imdtRegCollection.
        /// </summary>
        public const Byte PbrType2imdt = 0xC5;
        /// <summary>
        /// Type code of the 3imdt variant, 0xC5 minus one, mapped to Pbr3imdtRegCollection. A new
        /// code needs its own entry in both PbrTypeCollection and PbrRegCollection, because the two
        /// dictionaries are filled separately.
        /// </summary>
        public const Byte PbrType3imdt = 0xC4;

        #region Адрес устройства и его описание

        /// <summary>
        /// Display names keyed by type code. It holds the same eight keys as PbrRegCollection, but
        /// nothing in the code keeps the two in step. A code added to only one of them is found by
        /// one lookup and missing from the other. The indexer throws KeyNotFoundException for any
        /// byte outside the eight codes, while TryGetValue returns false. Adding a key that is
        /// already present throws ArgumentException while the class initializes.
        /// </summary>
        public static readonly Dictionary<Byte, String> PbrTypeCollection = new Dictionary<byte, string>()
        {
            { PbrType2i, "ПБР-2И" },
            { PbrType2imbd, "ПБР-2ИМ-БД" },
            { PbrType2imdt, "ПБР-2ИМ-ДТ" },
            { PbrType2ir, "ПБР-2ИР" },
            { PbrType3i, "ПБР-3И" },
            { PbrType3imbd, "ПБР-3ИМ-БД" },
            { PbrType3imdt, "ПБР-3ИМ-ДТ" },
            { PbrType3ir, "ПБР-3ИР" }
        };

        #region ПБР-2И

        /// <summary>
        /// Register table of the 2i type, with keys 0 to 23 and no gaps. Keys 0 and 1 both point at
        /// word 0xC002, read as its high and low byte. Each RegTypeFloat entry lists two
        /// consecutive words and every other entry lists one. Words 0xC010, 0xC017 and 0xC019 are
        /// absent, and Pbr3iRegCollection uses them for its phase B entries. So from key 15 on, the
        /// same key names a different word in the two tables: key 15 is 0xC011 here and 0xC010
        /// there.
        /// </summary>
        public static readonly Dictionary<UInt16, RegisterDescription> Pbr2iRegCollection = new Dictionary<UInt16, RegisterDescription>()
        {
            {00, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeHiByte, "Активно аналоговое управление", "Активно аналоговое управление:\n0x01 - по положению\n0x02 - по скорости")},
            {01, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeLoByte, "Активно дискретное управление (0x01)", "Активно дискретное управление (0x01)")},
            {02, new RegisterDescription(new List<UInt16>{0xC003}, Constants.RegTypeSWord, "Требование дискретного управления", "Требование дискретного управления:\n\"-1\" - закрыть\n\"0\" - стоп\n\"1\" - открыть")},
            {03, new RegisterDescription(new List<UInt16>{0xC004}, Constants.RegTypeWord, "Сетевое задание положения ((0...100)%)", "Сетевое задание положения ((0...100)%)")},
            {04, new RegisterDescription(new List<UInt16>{0xC005}, Constants.RegTypeWord, "Сетевое задание скорости (от \"-100\" до \n+100\n %)", "Сетевое задание скорости (от \"-100\" до \n+100\n %)")},
            {05, new RegisterDescription(new List<UInt16>{0xC006}, Constants.RegTypeWord, "Задание положения внешнего пульта (0-100%)", "Задание положения внешнего пульта (0-100%)")},
            {06, new RegisterDescription(new List<UInt16>{0xC007}, Constants.RegTypeWord, "Задание положения (0-100%)", "Задание положения (0-100%)")},
            {07, new RegisterDescription(new List<UInt16>{0xC008}, Constants.RegTypeFix114, "Положение (%)", "Положение (%)")},
            {08, new RegisterDescription(new List<UInt16>{0xC009}, Constants.RegTypeWord, "Код активности источников управления", "Код активности источников управления")},
            {09, new RegisterDescription(new List<UInt16>{0xC00A}, Constants.RegTypeWord, "Основной код состояния", "Основной код состояния")},
            {10, new RegisterDescription(new List<UInt16>{0xC00B}, Constants.RegTypeWord, "Код предупреждений", "Код предупреждений")},
            {11, new RegisterDescription(new List<UInt16>{0xC00C}, Constants.RegTypeWord, "Виртуальные сигналы", "Виртуальные сигналы")},
            {12, new RegisterDescription(new List<UInt16>{0xC00D}, Constants.RegTypeWord, "Основной код неисправности", "Основной код неисправности")},
            {13, new RegisterDescription(new List<UInt16>{0xC00E}, Constants.RegTypeWord, "Код неисправности аппаратуры", "Код неисправности аппаратуры")},
            {14, new RegisterDescription(new List<UInt16>{0xC00F}, Constants.RegTypeWord, "Код неисправности фазы A", "Код неисправности фазы A")},
            {15, new RegisterDescription(new List<UInt16>{0xC011}, Constants.RegTypeWord, "Код микровыключателей", "Код микровыключателей")},
            {16, new RegisterDescription(new List<UInt16>{0xC012}, Constants.RegTypeFix114, "Действующая уставка тока движения", "Действующая уставка тока движения")},
            {17, new RegisterDescription(new List<UInt16>{0xC013}, Constants.RegTypeFix114, "Действующая уставка пускового тока", "Действующая уставка пускового тока")},
            {18, new RegisterDescription(new List<UInt16>{0xC014}, Constants.RegTypeFix114, "Частота (Hz)", "Частота (Hz)")},
            {19, new RegisterDescription(new List<UInt16>{0xC015}, Constants.RegTypeWord, "Разность фаз (град)", "Разность фаз (град)")},
            {20, new RegisterDescription(new List<UInt16>{0xC016}, Constants.RegTypeFix114, "Ток фазы A", "Ток фазы A")},
            {21, new RegisterDescription(new List<UInt16>{0xC018}, Constants.RegTypeFix114, "Максимальный ток фазы A", "Максимальный ток фазы A")},
            {22, new RegisterDescription(new List<UInt16>{0xC01A, 0xC01B}, Constants.RegTypeFloat, "Длительность последнего включения (s)", "Длительность последнего включения (s)")},
            {23, new RegisterDescription(new List<UInt16>{0xC01C, 0xC01D}, Constants.RegTypeFloat, "Длительность последнего полного хода (s)", "Длительность последнего полного хода (s)")}
        };

        /// <summary>
        /// Register table of the 3i type, with keys 0 to 26. Its words cover 0xC002 to 0xC01D with
        /// no gap. For keys 2 to 24 the word is 0xC001 plus the key, so key 20 gives 0xC001 + 0x14
        /// = 0xC015. Keys 25 and 26 are the RegTypeFloat pairs 0xC01A to 0xC01B and 0xC01C to
        /// 0xC01D. These pairs sit at the same words as keys 22 and 23 of Pbr2iRegCollection,
        /// because the three phase B entries push later keys up by three.
        /// </summary>
        public static readonly Dictionary<UInt16, RegisterDescription> Pbr3iRegCollection = new Dictionary<UInt16, RegisterDescription>()
        {
            {00, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeHiByte, "Активно аналоговое управление", "Активно аналоговое управление:\n0x01 - по положению\n0x02 - по скорости")},
            {01, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeLoByte, "Активно дискретное управление (0x01)", "Активно дискретное управление (0x01)")},
            {02, new RegisterDescription(new List<UInt16>{0xC003}, Constants.RegTypeSWord, "Требование дискретного управления", "Требование дискретного управления:\n\"-1\" - закрыть\n\"0\" - стоп\n\"1\" - открыть")},
            {03, new RegisterDescription(new List<UInt16>{0xC004}, Constants.RegTypeWord, "Сетевое задание положения ((0...100)%)", "Сетевое задание положения ((0...100)%)")},
            {04, new RegisterDescription(new List<UInt16>{0xC005}, Constants.RegTypeWord, "Сетевое задание скорости (от \"-100\" до \n+100\n %)", "Сетевое задание скорости (от \"-100\" до \n+100\n %)")},
            {05, new RegisterDescription(new List<UInt16>{0xC006}, Constants.RegTypeWord, "Задание положения внешнего пульта (0-100%)", "Задание положения внешнего пульта (0-100%)")},
            {06, new RegisterDescription(new List<UInt16>{0xC007}, Constants.RegTypeWord, "Задание положения (0-100%)", "Задание положения (0-100%)")},
            {07, new RegisterDescription(new List<UInt16>{0xC008}, Constants.RegTypeFix114, "Положение (%)", "Положение (%)")},
            {08, new RegisterDescription(new List<UInt16>{0xC009}, Constants.RegTypeWord, "Код активности источников управления", "Код активности источников управления")},
            {09, new RegisterDescription(new List<UInt16>{0xC00A}, Constants.RegTypeWord, "Основной код состояния", "Основной код состояния")},
            {10, new RegisterDescription(new List<UInt16>{0xC00B}, Constants.RegTypeWord, "Код предупреждений", "Код предупреждений")},
            {11, new RegisterDescription(new List<UInt16>{0xC00C}, Constants.RegTypeWord, "Виртуальные сигналы", "Виртуальные сигналы")},
            {12, new RegisterDescription(new List<UInt16>{0xC00D}, Constants.RegTypeWord, "Основной код неисправности", "Основной код неисправности")},
            {13, new RegisterDescription(new List<UInt16>{0xC00E}, Constants.RegTypeWord, "Код неисправности аппаратуры", "Код неисправности аппаратуры")},
            {14, new RegisterDescription(new List<UInt16>{0xC00F}, Constants.RegTypeWord, "Код неисправности фазы A", "Код неисправности фазы A")},
            {15, new RegisterDescription(new List<UInt16>{0xC010}, Constants.RegTypeWord, "Код неисправности фазы B", "Код неисправности фазы B")},
            {16, new RegisterDescription(new List<UInt16>{0xC011}, Constants.RegTypeWord, "Код микровыключателей", "Код микровыключателей")},
            {17, new RegisterDescription(new List<UInt16>{0xC012}, Constants.RegTypeFix114, "Действующая уставка тока движения", "Действующая уставка тока движения")},
            {18, new RegisterDescription(new List<UInt16>{0xC013}, Constants.RegTypeFix114, "Действующая уставка пускового тока", "Действующая уставка пускового тока")},
            {19, new RegisterDescription(new List<UInt16>{0xC014}, Constants.RegTypeFix114, "Частота (Hz)", "Частота (Hz)")},
            {20, new RegisterDescription(new List<UInt16>{0xC015}, Constants.RegTypeWord, "Разность фаз (град)", "Разность фаз (град)")},
            {21, new RegisterDescription(new List<UInt16>{0xC016}, Constants.RegTypeFix114, "Ток фазы A", "Ток фазы A")},
            {22, new RegisterDescription(new List<UInt16>{0xC017}, Constants.RegTypeFix114, "Ток фазы B", "Ток фазы B")},
            {23, new RegisterDescription(new List<UInt16>{0xC018}, Constants.RegTypeFix114, "Максимальный ток фазы A", "Максимальный ток фазы A")},
            {24, new RegisterDescription(new List<UInt16>{0xC019}, Constants.RegTypeFix114, "Максимальный ток фазы B", "Максимальный ток фазы B")},
            {25, new RegisterDescription(new List<UInt16>{0xC01A, 0xC01B}, Constants.RegTypeFloat, "Длительность последнего включения (s)", "Длительность последнего включения (s)")},
            {26, new RegisterDescription(new List<UInt16>{0xC01C, 0xC01D}, Constants.RegTypeFloat, "Длительность последнего полного хода (s)", "Длительность последнего полного хода (s)")}
        };

        #endregion

        #region ПБР-2ИМ-БД

        /// <summary>
        /// Register table of the 2imbd type, with keys 0 to 33 and words running gap-free from
        /// 0xC002 to 0xC024. Keys 2 to 27 follow word = 0xC001 + key, so key 8, the RegTypeFix114
        /// torque entry, reads 0xC009. The two float pairs start at 0xC01D, not at 0xC01A as in the
        /// 2i tables. Here 0xC01A is a single RegTypeFix114 word for maximum phase B current. The
        /// same word can thus have a different type and meaning from table to table, so an entry
        /// only makes sense within the table of its own type code. Keys 30 to 33 hold the four БД
        /// words 0xC021 to 0xC024.
        /// </summary>
        public static readonly Dictionary<UInt16, RegisterDescription> Pbr2imbdRegCollection = new Dictionary<UInt16, RegisterDescription>()
        {
            {00, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeHiByte, "Активно аналоговое управление", "Активно аналоговое управление:\n0x01 - по положению\n0x02 - по скорости")},
            {01, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeLoByte, "Активно дискретное управление (0x01)", "Активно дискретное управление (0x01)")},
            {02, new RegisterDescription(new List<UInt16>{0xC003}, Constants.RegTypeSWord, "Требование дискретного управления", "Требование дискретного управления:\n\"-1\" - закрыть\n\"0\" - стоп\n\"1\" - открыть")},
            {03, new RegisterDescription(new List<UInt16>{0xC004}, Constants.RegTypeWord, "Сетевое задание положения ((0...100)%)", "Сетевое задание положения ((0...100)%)")},
            {04, new RegisterDescription(new List<UInt16>{0xC005}, Constants.RegTypeWord, "Сетевое задание скорости (от \"-100\" до \n+100\n %)", "Сетевое задание скорости (от \"-100\" до \n+100\n %)")},
            {05, new RegisterDescription(new List<UInt16>{0xC006}, Constants.RegTypeWord, "Задание положения внешнего пульта (0-100%)", "Задание положения внешнего пульта (0-100%)")},
            {06, new RegisterDescription(new List<UInt16>{0xC007}, Constants.RegTypeWord, "Задание положения", "Задание положения")},
            {07, new RegisterDescription(new List<UInt16>{0xC008}, Constants.RegTypeFix114, "Положение (%)", "Положение (%)")},
            {08, new RegisterDescription(new List<UInt16>{0xC009}, Constants.RegTypeFix114, "Момент (%)", "Момент (%)")},
            {09, new RegisterDescription(new List<UInt16>{0xC00A}, Constants.RegTypeWord, "Код активности источников управления", "Код активности источников управления")},
            {10, new RegisterDescription(new List<UInt16>{0xC00B}, Constants.RegTypeWord, "Основной код состояния", "Основной код состояния")},
            {11, new RegisterDescription(new List<UInt16>{0xC00C}, Constants.RegTypeWord, "Код предупреждений", "Код предупреждений")},
            {12, new RegisterDescription(new List<UInt16>{0xC00D}, Constants.RegTypeWord, "Виртуальные сигналы", "Виртуальные сигналы")},
            {13, new RegisterDescription(new List<UInt16>{0xC00E}, Constants.RegTypeWord, "Основной код неисправности", "Основной код неисправности")},
            {14, new RegisterDescription(new List<UInt16>{0xC00F}, Constants.RegTypeWord, "Код неисправности аппаратуры", "Код неисправности аппаратуры")},
            {15, new RegisterDescription(new List<UInt16>{0xC010}, Constants.RegTypeWord, "Код неисправности фазы A", "Код неисправности фазы A")},
            {16, new RegisterDescription(new List<UInt16>{0xC011}, Constants.RegTypeWord, "Код неисправности фазы B", "Код неисправности фазы B")},
            {17, new RegisterDescription(new List<UInt16>{0xC012}, Constants.RegTypeWord, "Код микровыключателей", "Код микровыключателей")},
            {18, new RegisterDescription(new List<UInt16>{0xC013}, Constants.RegTypeFix114, "Действующая уставка ходового тока", "Действующая уставка ходового тока")},
            {19, new RegisterDescription(new List<UInt16>{0xC014}, Constants.RegTypeFix114, "Действующая уставка пускового тока", "Действующая уставка пускового тока")},
            {20, new RegisterDescription(new List<UInt16>{0xC015}, Constants.RegTypeFix114, "Частота (Hz)", "Частота (Hz)")},
            {21, new RegisterDescription(new List<UInt16>{0xC016}, Constants.RegTypeWord, "Разность фаз (град)", "Разность фаз (град)")},
            {22, new RegisterDescription(new List<UInt16>{0xC017}, Constants.RegTypeFix114, "Ток фазы A", "Ток фазы A")},
            {23, new RegisterDescription(new List<UInt16>{0xC018}, Constants.RegTypeFix114, "Ток фазы B", "Ток фазы B")},
            {24, new RegisterDescription(new List<UInt16>{0xC019}, Constants.RegTypeFix114, "Максимальный ток фазы A", "Максимальный ток фазы A")},
            {25, new RegisterDescription(new List<UInt16>{0xC01A}, Constants.RegTypeFix114, "Максимальный ток фазы B", "Максимальный ток фазы B")},
            {26, new RegisterDescription(new List<UInt16>{0xC01B}, Constants.RegTypeWord, "Код одного ампера фазы A", "Код одного ампера фазы A")},
            {27, new RegisterDescription(new List<UInt16>{0xC01C}, Constants.RegTypeWord, "Код одного ампера фазы B", "Код одного ампера фазы B")},
            {28, new RegisterDescription(new List<UInt16>{0xC01D, 0xC01E}, Constants.RegTypeFloat, "Длительность последнего включения (s)", "Длительность последнего включения (s)")},
            {29, new RegisterDescription(new List<UInt16>{0xC01F, 0xC020}, Constants.RegTypeFloat, "Длительность последнего полного хода (s)", "Длительность последнего полного хода (s)")},
            {30, new RegisterDescription(new List<UInt16>{0xC021}, Constants.RegTypeWord, "Код неисправности БД", "Код неисправности БД")},
            {31, new RegisterDescription(new List<UInt16>{0xC022}, Constants.RegTypeWord, "Код предупреждений БД", "Код предупреждений БД")},
            {32, new RegisterDescription(new List<UInt16>{0xC023}, Constants.RegTypeWord, "Период опроса БД (ms)", "Период опроса БД (ms)")},
            {33, new RegisterDescription(new List<UInt16>{0xC024}, Constants.RegTypeWord, "Максимальный период опроса БД (ms)", "Максимальный период опроса БД (ms)")}
        };

        /// <summary>
        /// Register table of the 3imbd type, with keys 0 to 29. It lists the same words as
        /// Pbr2imbdRegCollection except 0xC011, 0xC018, 0xC01A and 0xC01C, which are the four phase
        /// B entries there. Each gap shifts every later key down by one. For example, word 0xC012
        /// is key 17 in the 2imbd table and key 16 here. The БД words 0xC021 to 0xC024 land on keys
        /// 26 to 29 instead of 30 to 33. Key 23, the phase A one-ampere code, remains a one-word
        /// RegTypeWord entry at 0xC01B.
        /// </summary>
        public static readonly Dictionary<UInt16, RegisterDescription> Pbr3imbdRegCollection = new Dictionary<UInt16, RegisterDescription>()
        {
            {00, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeHiByte, "Активно аналоговое управление", "Активно аналоговое управление:\n0x01 - по положению\n0x02 - по скорости")},
            {01, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeLoByte, "Активно дискретное управление (0x01)", "Активно дискретное управление (0x01)")},
            {02, new RegisterDescription(new List<UInt16>{0xC003}, Constants.RegTypeSWord, "Требование дискретного управления", "Требование дискретного управления:\n\"-1\" - закрыть\n\"0\" - стоп\n\"1\" - открыть")},
            {03, new RegisterDescription(new List<UInt16>{0xC004}, Constants.RegTypeWord, "Сетевое задание положения ((0...100)%)", "Сетевое задание положения ((0...100)%)")},
            {04, new RegisterDescription(new List<UInt16>{0xC005}, Constants.RegTypeWord, "Сетевое задание скорости (от \"-100\" до \n+100\n %)", "Сетевое задание скорости (от \"-100\" до \n+100\n %)")},
            {05, new RegisterDescription(new List<UInt16>{0xC006}, Constants.RegTypeWord, "Задание положения внешнего пульта (0-100%)", "Задание положения внешнего пульта (0-100%)")},
            {06, new RegisterDescription(new List<UInt16>{0xC007}, Constants.RegTypeWord, "Задание положения", "Задание положения")},
            {07, new RegisterDescription(new List<UInt16>{0xC008}, Constants.RegTypeFix114, "Положение (%)", "Положение (%)")},
            {08, new RegisterDescription(new List<UInt16>{0xC009}, Constants.RegTypeFix114, "Момент (%)", "Момент (%)")},
            {09, new RegisterDescription(new List<UInt16>{0xC00A}, Constants.RegTypeWord, "Код активности источников управления", "Код активности источников управления")},
            {10, new RegisterDescription(new List<UInt16>{0xC00B}, Constants.RegTypeWord, "Основной код состояния", "Основной код состояния")},
            {11, new RegisterDescription(new List<UInt16>{0xC00C}, Constants.RegTypeWord, "Код предупреждений", "Код предупреждений")},
            {12, new RegisterDescription(new List<UInt16>{0xC00D}, Constants.RegTypeWord, "Виртуальные сигналы", "Виртуальные сигналы")},
            {13, new RegisterDescription(new List<UInt16>{0xC00E}, Constants.RegTypeWord, "Основной код неисправности", "Основной код неисправности")},
            {14, new RegisterDescription(new List<UInt16>{0xC00F}, Constants.RegTypeWord, "Код неисправности аппаратуры", "Код неисправности аппаратуры")},
            {15, new RegisterDescription(new List<UInt16>{0xC010}, Constants.RegTypeWord, "Код неисправности фазы A", "Код неисправности фазы A")},
            {16, new RegisterDescription(new List<UInt16>{0xC012}, Constants.RegTypeWord, "Код микровыключателей", "Код микровыключателей")},
            {17, new RegisterDescription(new List<UInt16>{0xC013}, Constants.RegTypeFix114, "Действующая уставка ходового тока", "Действующая уставка ходового тока")},
            {18, new RegisterDescription(new List<UInt16>{0xC014}, Constants.RegTypeFix114, "Действующая уставка пускового тока", "Действующая уставка пускового тока")},
            {19, new RegisterDescription(new List<UInt16>{0xC015}, Constants.RegTypeFix114, "Частота (Hz)", "Частота (Hz)")},
            {20, new RegisterDescription(new List<UInt16>{0xC016}, Constants.RegTypeWord, "Разность фаз (град)", "Разность фаз (град)")},
            {21, new RegisterDescription(new List<UInt16>{0xC017}, Constants.RegTypeFix114, "Ток фазы A", "Ток фазы A")},
            {22, new RegisterDescription(new List<UInt16>{0xC019}, Constants.RegTypeFix114, "Максимальный ток фазы A", "Максимальный ток фазы A")},
            {23, new RegisterDescription(new List<UInt16>{0xC01B}, Constants.RegTypeWord, "Код одного ампера фазы A", "Код одного ампера фазы A")},
            {24, new RegisterDescription(new List<UInt16>{0xC01D, 0xC01E}, Constants.RegTypeFloat, "Длительность последнего включения (s)", "Длительность последнего включения (s)")},
            {25, new RegisterDescription(new List<UInt16>{0xC01F, 0xC020}, Constants.RegTypeFloat, "Длительность последнего полного хода (s)", "Длительность последнего полного хода (s)")},
            {26, new RegisterDescription(new List<UInt16>{0xC021}, Constants.RegTypeWord, "Код неисправности БД", "Код неисправности БД")},
            {27, new RegisterDescription(new List<UInt16>{0xC022}, Constants.RegTypeWord, "Код предупреждений БД", "Код предупреждений БД")},
            {28, new RegisterDescription(new List<UInt16>{0xC023}, Constants.RegTypeWord, "Период опроса БД (ms)", "Период опроса БД (ms)")},
            {29, new RegisterDescription(new List<UInt16>{0xC024}, Constants.RegTypeWord, "Максимальный период опроса БД (ms)", "Максимальный период опроса БД (ms)")}
        };

        #endregion

        #region ПБР-2ИМ-ДТ

        /// <summary>
        /// Register table of the 2imdt type, with keys 0 to 24 and only phase A entries. Compared
        /// with Pbr3imbdRegCollection it lacks the torque word 0xC009 and the four БД words, so key
        /// 8 is already 0xC00A. Within 0xC002 to 0xC020 it also leaves out 0xC011, 0xC018, 0xC01A
        /// and 0xC01C. For keys 8 to 14 the word is 0xC002 plus the key, so key 12 gives 0xC00E.
        /// The two RegTypeFloat pairs close the table at 0xC01D to 0xC020.
        /// </summary>
        public static readonly Dictionary<UInt16, RegisterDescription> Pbr2imdtRegCollection = new Dictionary<UInt16, RegisterDescription>()
        {
            {00, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeHiByte, "Активно аналоговое управление", "Активно аналоговое управление:\n0x01 - по положению\n0x02 - по скорости")},
            {01, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeLoByte, "Активно дискретное управление (0x01)", "Активно дискретное управление (0x01)")},
            {02, new RegisterDescription(new List<UInt16>{0xC003}, Constants.RegTypeSWord, "Требование дискретного управления", "Требование дискретного управления:\n\"-1\" - закрыть\n\"0\" - стоп\n\"1\" - открыть")},
            {03, new RegisterDescription(new List<UInt16>{0xC004}, Constants.RegTypeWord, "Сетевое задание положения ((0...100)%)", "Сетевое задание положения ((0...100)%)")},
            {04, new RegisterDescription(new List<UInt16>{0xC005}, Constants.RegTypeWord, "Сетевое задание скорости (от \"-100\" до \n+100\n %)", "Сетевое задание скорости (от \"-100\" до \n+100\n %)")},
            {05, new RegisterDescription(new List<UInt16>{0xC006}, Constants.RegTypeWord, "Задание положения внешнего пульта (0-100%)", "Задание положения внешнего пульта (0-100%)")},
            {06, new RegisterDescription(new List<UInt16>{0xC007}, Constants.RegTypeWord, "Задание положения", "Задание положения")},
            {07, new RegisterDescription(new List<UInt16>{0xC008}, Constants.RegTypeFix114, "Положение (%)", "Положение (%)")},
            {08, new RegisterDescription(new List<UInt16>{0xC00A}, Constants.RegTypeWord, "Код активности источников управления", "Код активности источников управления")},
            {09, new RegisterDescription(new List<UInt16>{0xC00B}, Constants.RegTypeWord, "Основной код состояния", "Основной код состояния")},
            {10, new RegisterDescription(new List<UInt16>{0xC00C}, Constants.RegTypeWord, "Код предупреждений", "Код предупреждений")},
            {11, new RegisterDescription(new List<UInt16>{0xC00D}, Constants.RegTypeWord, "Виртуальные сигналы", "Виртуальные сигналы")},
            {12, new RegisterDescription(new List<UInt16>{0xC00E}, Constants.RegTypeWord, "Основной код неисправности", "Основной код неисправности")},
            {13, new RegisterDescription(new List<UInt16>{0xC00F}, Constants.RegTypeWord, "Код неисправности аппаратуры", "Код неисправности аппаратуры")},
            {14, new RegisterDescription(new List<UInt16>{0xC010}, Constants.RegTypeWord, "Код неисправности фазы A", "Код неисправности фазы A")},
            {15, new RegisterDescription(new List<UInt16>{0xC012}, Constants.RegTypeWord, "Код микровыключателей", "Код микровыключателей")},
            {16, new RegisterDescription(new List<UInt16>{0xC013}, Constants.RegTypeFix114, "Действующая уставка ходового тока", "Действующая уставка ходового тока")},
            {17, new RegisterDescription(new List<UInt16>{0xC014}, Constants.RegTypeFix114, "Действующая уставка пускового тока", "Действующая уставка пускового тока")},
            {18, new RegisterDescription(new List<UInt16>{0xC015}, Constants.RegTypeFix114, "Частота (Hz)", "Частота (Hz)")},
            {19, new RegisterDescription(new List<UInt16>{0xC016}, Constants.RegTypeWord, "Разность фаз (град)", "Разность фаз (град)")},
            {20, new RegisterDescription(new List<UInt16>{0xC017}, Constants.RegTypeFix114, "Ток фазы A", "Ток фазы A")},
            {21, new RegisterDescription(new List<UInt16>{0xC019}, Constants.RegTypeFix114, "Максимальный ток фазы A", "Максимальный ток фазы A")},
            {22, new RegisterDescription(new List<UInt16>{0xC01B}, Constants.RegTypeWord, "Код одного ампера фазы A", "Код одного ампера фазы A")},
            {23, new RegisterDescription(new List<UInt16>{0xC01D, 0xC01E}, Constants.RegTypeFloat, "Длительность последнего включения (s)", "Длительность последнего включения (s)")},
            {24, new RegisterDescription(new List<UInt16>{0xC01F, 0xC020}, Constants.RegTypeFloat, "Длительность последнего полного хода (s)", "Длительность последнего полного хода (s)")}
        };

        /// <summary>
        /// Register table of the 3imdt type, with keys 0 to 28 and both phase A and phase B
        /// entries. Between 0xC002 and 0xC020 its only missing word is 0xC009. Keys 8 to 26
        /// therefore map to 0xC002 plus the key, so key 22, phase B current, is 0xC018. It also
        /// lacks the БД words 0xC021 to 0xC024. Apart from those gaps, its words and types match
        /// Pbr2imbdRegCollection entry for entry, with each key one lower from key 8 onward.
        /// </summary>
        public static readonly Dictionary<UInt16, RegisterDescription> Pbr3imdtRegCollection = new Dictionary<UInt16, RegisterDescription>()
        {
            {00, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeHiByte, "Активно аналоговое управление", "Активно аналоговое управление:\n0x01 - по положению\n0x02 - по скорости")},
            {01, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeLoByte, "Активно дискретное управление (0x01)", "Активно дискретное управление (0x01)")},
            {02, new RegisterDescription(new List<UInt16>{0xC003}, Constants.RegTypeSWord, "Требование дискретного управления", "Требование дискретного управления:\n\"-1\" - закрыть\n\"0\" - стоп\n\"1\" - открыть")},
            {03, new RegisterDescription(new List<UInt16>{0xC004}, Constants.RegTypeWord, "Сетевое задание положения ((0...100)%)", "Сетевое задание положения ((0...100)%)")},
            {04, new RegisterDescription(new List<UInt16>{0xC005}, Constants.RegTypeWord, "Сетевое задание скорости (от \"-100\" до \n+100\n %)", "Сетевое задание скорости (от \"-100\" до \n+100\n %)")},
            {05, new RegisterDescription(new List<UInt16>{0xC006}, Constants.RegTypeWord, "Задание положения внешнего пульта (0-100%)", "Задание положения внешнего пульта (0-100%)")},
            {06, new RegisterDescription(new List<UInt16>{0xC007}, Constants.RegTypeWord, "Задание положения", "Задание положения")},
            {07, new RegisterDescription(new List<UInt16>{0xC008}, Constants.RegTypeFix114, "Положение (%)", "Положение (%)")},
            {08, new RegisterDescription(new List<UInt16>{0xC00A}, Constants.RegTypeWord, "Код активности источников управления", "Код активности источников управления")},
            {09, new RegisterDescription(new List<UInt16>{0xC00B}, Constants.RegTypeWord, "Основной код состояния", "Основной код состояния")},
            {10, new RegisterDescription(new List<UInt16>{0xC00C}, Constants.RegTypeWord, "Код предупреждений", "Код предупреждений")},
            {11, new RegisterDescription(new List<UInt16>{0xC00D}, Constants.RegTypeWord, "Виртуальные сигналы", "Виртуальные сигналы")},
            {12, new RegisterDescription(new List<UInt16>{0xC00E}, Constants.RegTypeWord, "Основной код неисправности", "Основной код неисправности")},
            {13, new RegisterDescription(new List<UInt16>{0xC00F}, Constants.RegTypeWord, "Код неисправности аппаратуры", "Код неисправности аппаратуры")},
            {14, new RegisterDescription(new List<UInt16>{0xC010}, Constants.RegTypeWord, "Код неисправности фазы A", "Код неисправности фазы A")},
            {15, new RegisterDescription(new List<UInt16>{0xC011}, Constants.RegTypeWord, "Код неисправности фазы B", "Код неисправности фазы B")},
            {16, new RegisterDescription(new List<UInt16>{0xC012}, Constants.RegTypeWord, "Код микровыключателей", "Код микровыключателей")},
            {17, new RegisterDescription(new List<UInt16>{0xC013}, Constants.RegTypeFix114, "Действующая уставка ходового тока", "Действующая уставка ходового тока")},
            {18, new RegisterDescription(new List<UInt16>{0xC014}, Constants.RegTypeFix114, "Действующая уставка пускового тока", "Действующая уставка пускового тока")},
            {19, new RegisterDescription(new List<UInt16>{0xC015}, Constants.RegTypeFix114, "Частота (Hz)", "Частота (Hz)")},
            {20, new RegisterDescription(new List<UInt16>{0xC016}, Constants.RegTypeWord, "Разность фаз (град)", "Разность фаз (град)")},
            {21, new RegisterDescription(new List<UInt16>{0xC017}, Constants.RegTypeFix114, "Ток фазы A", "Ток фазы A")},
            {22, new RegisterDescription(new List<UInt16>{0xC018}, Constants.RegTypeFix114, "Ток фазы B", "Ток фазы B")},
            {23, new RegisterDescription(new List<UInt16>{0xC019}, Constants.RegTypeFix114, "Максимальный ток фазы A", "Максимальный ток фазы A")},
            {24, new RegisterDescription(new List<UInt16>{0xC01A}, Constants.RegTypeFix114, "Максимальный ток фазы B", "Максимальный ток фазы B")},
            {25, new RegisterDescription(new List<UInt16>{0xC01B}, Constants.RegTypeWord, "Код одного ампера фазы A", "Код одного ампера фазы A")},
            {26, new RegisterDescription(new List<UInt16>{0xC01C}, Constants.RegTypeWord, "Код одного ампера фазы B", "Код одного ампера фазы B")},
            {27, new RegisterDescription(new List<UInt16>{0xC01D, 0xC01E}, Constants.RegTypeFloat, "Длительность последнего включения (s)", "Длительность последнего включения (s)")},
            {28, new RegisterDescription(new List<UInt16>{0xC01F, 0xC020}, Constants.RegTypeFloat, "Длительность последнего полного хода (s)", "Длительность последнего полного хода (s)")}
        };

        #endregion

        #region ПБР-2ИР

        /// <summary>
        /// Register table of the 2ir type, with keys 0 to 38. Keys 5 to 8 differ from the other
        /// families: two PN1 setpoints, the second a signed RegTypeSWord, then a RegTypeFix114
        /// positioner setpoint at 0xC008 that pushes position to 0xC009. Only phase A entries
        /// appear and there are no one-ampere codes. Words 0xC021 to 0xC02B are unused, so key 25
        /// jumps from the float pair ending at 0xC020 to 0xC02C. The tail from 0xC02C to 0xC040
        /// holds cycle times, RIM signals and inputs. Its seven RegTypeSDword entries each take two
        /// words, 0xC031 to 0xC03E, and keys 37 and 38 are single words again.
        /// </summary>
        public static readonly Dictionary<UInt16, RegisterDescription> Pbr2irRegCollection = new Dictionary<UInt16, RegisterDescription>()
        {
            {00, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeHiByte, "Активно аналоговое управление", "Активно аналоговое управление:\n0x01 - по положению\n0x02 - по скорости")},
            {01, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeLoByte, "Активно дискретное управление (0x01)", "Активно дискретное управление (0x01)")},
            {02, new RegisterDescription(new List<UInt16>{0xC003}, Constants.RegTypeSWord, "Требование дискретного управления", "Требование дискретного управления:\n\"-1\" - закрыть\n\"0\" - стоп\n\"1\" - открыть")},
            {03, new RegisterDescription(new List<UInt16>{0xC004}, Constants.RegTypeWord, "Сетевое задание положения ((0...100)%)", "Сетевое задание положения ((0...100)%)")},
            {04, new RegisterDescription(new List<UInt16>{0xC005}, Constants.RegTypeWord, "Сетевое задание скорости (от \"-100\" до \n+100\n %)", "Сетевое задание скорости (от \"-100\" до \n+100\n %)")},
            {05, new RegisterDescription(new List<UInt16>{0xC006}, Constants.RegTypeWord, "Задание положения или регулятора от пульта PN1 (0-100%)", "Задание положения или регулятора от пульта PN1 (0-100%)")},
            {06, new RegisterDescription(new List<UInt16>{0xC007}, Constants.RegTypeSWord, "Задание скорости от пульта PN1 (-100...+100%)", "Задание скорости от пульта PN1 (-100...+100%)")},
            {07, new RegisterDescription(new List<UInt16>{0xC008}, Constants.RegTypeFix114, "Задание позиционеру (%)", "Задание позиционеру (%)")},
            {08, new RegisterDescription(new List<UInt16>{0xC009}, Constants.RegTypeFix114, "Положение (%)", "Положение (%)")},
            {09, new RegisterDescription(new List<UInt16>{0xC00A}, Constants.RegTypeWord, "Код активности источников управления", "Код активности источников управления")},
            {10, new RegisterDescription(new List<UInt16>{0xC00B}, Constants.RegTypeWord, "Основной код состояния", "Основной код состояния")},
            {11, new RegisterDescription(new List<UInt16>{0xC00C}, Constants.RegTypeWord, "Код предупреждений", "Код предупреждений")},
            {12, new RegisterDescription(new List<UInt16>{0xC00D}, Constants.RegTypeWord, "Виртуальные сигналы", "Виртуальные сигналы")},
            {13, new RegisterDescription(new List<UInt16>{0xC00E}, Constants.RegTypeWord, "Основной код неисправности", "Основной код неисправности")},
            {14, new RegisterDescription(new List<UInt16>{0xC00F}, Constants.RegTypeWord, "Код неисправности аппаратуры", "Код неисправности аппаратуры")},
            {15, new RegisterDescription(new List<UInt16>{0xC010}, Constants.RegTypeWord, "Код неисправности фазы A", "Код неисправности фазы A")},
            {16, new RegisterDescription(new List<UInt16>{0xC012}, Constants.RegTypeWord, "Код микровыключателей", "Код микровыключателей")},
            {17, new RegisterDescription(new List<UInt16>{0xC013}, Constants.RegTypeFix114, "Действующая уставка ходового тока", "Действующая уставка ходового тока")},
            {18, new RegisterDescription(new List<UInt16>{0xC014}, Constants.RegTypeFix114, "Действующая уставка пускового тока", "Действующая уставка пускового тока")},
            {19, new RegisterDescription(new List<UInt16>{0xC015}, Constants.RegTypeFix114, "Частота (Hz)", "Частота (Hz)")},
            {20, new RegisterDescription(new List<UInt16>{0xC016}, Constants.RegTypeWord, "Разность фаз (град)", "Разность фаз (град)")},
            {21, new RegisterDescription(new List<UInt16>{0xC017}, Constants.RegTypeFix114, "Ток фазы A", "Ток фазы A")},
            {22, new RegisterDescription(new List<UInt16>{0xC019}, Constants.RegTypeFix114, "Максимальный ток фазы A", "Максимальный ток фазы A")},
            {23, new RegisterDescription(new List<UInt16>{0xC01D, 0xC01E}, Constants.RegTypeFloat, "Длительность последнего включения (s)", "Длительность последнего включения (s)")},
            {24, new RegisterDescription(new List<UInt16>{0xC01F, 0xC020}, Constants.RegTypeFloat, "Длительность последнего полного хода (s)", "Длительность последнего полного хода (s)")},
            {25, new RegisterDescription(new List<UInt16>{0xC02C}, Constants.RegTypeWord, "Время цикла (ms)", "Время цикла (ms)")},
            {26, new RegisterDescription(new List<UInt16>{0xC02D}, Constants.RegTypeWord, "Максимальное время цикла (ms)", "Максимальное время цикла (ms)")},
            {27, new RegisterDescription(new List<UInt16>{0xC02E}, Constants.RegTypeWord, "Дискретные сигналы алгоритма RIM", "Дискретные сигналы алгоритма RIM:\n0x0001 - Cruch\n0x0002 - Cdb")},
            {28, new RegisterDescription(new List<UInt16>{0xC02F}, Constants.RegTypeFix114, "Сетевой вход 1 (канал 4)", "Сетевой вход 1 (канал 4)")},
            {29, new RegisterDescription(new List<UInt16>{0xC030}, Constants.RegTypeFix114, "Сетевой вход 2 (канал 5)", "Сетевой вход 2 (канал 5)")},
            {30, new RegisterDescription(new List<UInt16>{0xC031, 0xC032}, Constants.RegTypeSDword, "Обработанные данные входного канала 1 (%*100)", "Обработанные данные входного канала 1 (%*100)")},
            {31, new RegisterDescription(new List<UInt16>{0xC033, 0xC034}, Constants.RegTypeSDword, "Обработанные данные входного канала 2 (%*100)", "Обработанные данные входного канала 2 (%*100)")},
            {32, new RegisterDescription(new List<UInt16>{0xC035, 0xC036}, Constants.RegTypeSDword, "Обработанные данные входного канала 3 (%*100)", "Обработанные данные входного канала 3 (%*100)")},
            {33, new RegisterDescription(new List<UInt16>{0xC037, 0xC038}, Constants.RegTypeSDword, "Обработанные данные входного канала 4 (%*100)", "Обработанные данные входного канала 4 (%*100)")},
            {34, new RegisterDescription(new List<UInt16>{0xC039, 0xC03A}, Constants.RegTypeSDword, "Обработанные данные входного канала 5 (%*100)", "Обработанные данные входного канала 5 (%*100)")},
            {35, new RegisterDescription(new List<UInt16>{0xC03B, 0xC03C}, Constants.RegTypeSDword, "Задание алгоритма RIM Yzdn (%*100)", "Задание алгоритма RIM Yzdn (%*100))")},
            {36, new RegisterDescription(new List<UInt16>{0xC03D, 0xC03E}, Constants.RegTypeSDword, "Вход алгоритма RIM Xin (%*100)", "Вход алгоритма RIM Xin (%*100)")},
            {37, new RegisterDescription(new List<UInt16>{0xC03F}, Constants.RegTypeFix114, "Рассогласование алгоритма RIM Yeps (%*100)", "Рассогласование алгоритма RIM Yeps (%*100)")},
            {38, new RegisterDescription(new List<UInt16>{0xC040}, Constants.RegTypeFix114, "Выход алгоритма RIM Yout (%*100)", "Выход алгоритма RIM Yout (%*100)")}
        };

        /// <summary>
        /// Register table of the 3ir type, with keys 0 to 41. It is Pbr2irRegCollection plus the
        /// three phase B words 0xC011, 0xC018 and 0xC01A, so keys 9 to 25 run gap-free as 0xC001
        /// plus the key. Each added word shifts every later key up by one, so from key 23 on a 2ir
        /// key equals the 3ir key minus three. For example, the first float pair is key 23 there
        /// and key 26 here, and the RIM output word 0xC040 is key 38 there and key 41 here. As in
        /// the 2ir table, words 0xC01B and 0xC01C are unused.
        /// </summary>
        public static readonly Dictionary<UInt16, RegisterDescription> Pbr3irRegCollection = new Dictionary<UInt16, RegisterDescription>()
        {
            {00, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeHiByte, "Активно аналоговое управление", "Активно аналоговое управление:\n0x01 - по положению\n0x02 - по скорости")},
            {01, new RegisterDescription(new List<UInt16>{0xC002}, Constants.RegTypeLoByte, "Активно дискретное управление (0x01)", "Активно дискретное управление (0x01)")},
            {02, new RegisterDescription(new List<UInt16>{0xC003}, Constants.RegTypeSWord, "Требование дискретного управления", "Требование дискретного управления:\n\"-1\" - закрыть\n\"0\" - стоп\n\"1\" - открыть")},
            {03, new RegisterDescription(new List<UInt16>{0xC004}, Constants.RegTypeWord, "Сетевое задание положения ((0...100)%)", "Сетевое задание положения ((0...100)%)")},
            {04, new RegisterDescription(new List<UInt16>{0xC005}, Constants.RegTypeWord, "Сетевое задание скорости (от \"-100\" до \n+100\n %)", "Сетевое задание скорости (от \"-100\" до \n+100\n %)")},
            {05, new RegisterDescription(new List<UInt16>{0xC006}, Constants.RegTypeWord, "Задание положения или регулятора от пульта PN1 (0-100%)", "Задание положения или регулятора от пульта PN1 (0-100%)")},
            {06, new RegisterDescription(new List<UInt16>{0xC007}, Constants.RegTypeSWord, "Задание скорости от пульта PN1 (-100...+100%)", "Задание скорости от пульта PN1 (-100...+100%)")},
            {07, new RegisterDescription(new List<UInt16>{0xC008}, Constants.RegTypeFix114, "Задание позиционеру (%)", "Задание позиционеру (%)")},
            {08, new RegisterDescription(new List<UInt16>{0xC009}, Constants.RegTypeFix114, "Положение (%)", "Положение (%)")},
            {09, new RegisterDescription(new List<UInt16>{0xC00A}, Constants.RegTypeWord, "Код активности источников управления", "Код активности источников управления")},
            {10, new RegisterDescription(new List<UInt16>{0xC00B}, Constants.RegTypeWord, "Основной код состояния", "Основной код состояния")},
            {11, new RegisterDescription(new List<UInt16>{0xC00C}, Constants.RegTypeWord, "Код предупреждений", "Код предупреждений")},
            {12, new RegisterDescription(new List<UInt16>{0xC00D}, Constants.RegTypeWord, "Виртуальные сигналы", "Виртуальные сигналы")},
            {13, new RegisterDescription(new List<UInt16>{0xC00E}, Constants.RegTypeWord, "Основной код неисправности", "Основной код неисправности")},
            {14, new RegisterDescription(new List<UInt16>{0xC00F}, Constants.RegTypeWord, "Код неисправности аппаратуры", "Код неисправности аппаратуры")},
            {15, new RegisterDescription(new List<UInt16>{0xC010}, Constants.RegTypeWord, "Код неисправности фазы A", "Код неисправности фазы A")},
            {16, new RegisterDescription(new List<UInt16>{0xC011}, Constants.RegTypeWord, "Код неисправности фазы B", "Код неисправности фазы B")},
            {17, new RegisterDescription(new List<UInt16>{0xC012}, Constants.RegTypeWord, "Код микровыключателей", "Код микровыключателей")},
            {18, new RegisterDescription(new List<UInt16>{0xC013}, Constants.RegTypeFix114, "Действующая уставка ходового тока", "Действующая уставка ходового тока")},
            {19, new RegisterDescription(new List<UInt16>{0xC014}, Constants.RegTypeFix114, "Действующая уставка пускового тока", "Действующая уставка пускового тока")},
            {20, new RegisterDescription(new List<UInt16>{0xC015}, Constants.RegTypeFix114, "Частота (Hz)", "Частота (Hz)")},
            {21, new RegisterDescription(new List<UInt16>{0xC016}, Constants.RegTypeWord, "Разность фаз (град)", "Разность фаз (град)")},
            {22, new RegisterDescription(new List<UInt16>{0xC017}, Constants.RegTypeFix114, "Ток фазы A", "Ток фазы A")},
            {23, new RegisterDescription(new List<UInt16>{0xC018}, Constants.RegTypeFix114, "Ток фазы B", "Ток фазы B")},
            {24, new RegisterDescription(new List<UInt16>{0xC019}, Constants.RegTypeFix114, "Максимальный ток фазы A", "Максимальный ток фазы A")},
            {25, new RegisterDescription(new List<UInt16>{0xC01A}, Constants.RegTypeFix114, "Максимальный ток фазы B", "Максимальный ток фазы B")},
            {26, new RegisterDescription(new List<UInt16>{0xC01D, 0xC01E}, Constants.RegTypeFloat, "Длительность последнего включения (s)", "Длительность последнего включения (s)")},
            {27, new RegisterDescription(new List<UInt16>{0xC01F, 0xC020}, Constants.RegTypeFloat, "Длительность последнего полного хода (s)", "Длительность последнего полного хода (s)")},
            {28, new RegisterDescription(new List<UInt16>{0xC02C}, Constants.RegTypeWord, "Время цикла (ms)", "Время цикла (ms)")},
            {29, new RegisterDescription(new List<UInt16>{0xC02D}, Constants.RegTypeWord, "Максимальное время цикла (ms)", "Максимальное время цикла (ms)")},
            {30, new RegisterDescription(new List<UInt16>{0xC02E}, Constants.RegTypeWord, "Дискретные сигналы алгоритма RIM", "Дискретные сигналы алгоритма RIM:\n0x0001 - Cruch\n0x0002 - Cdb")},
            {31, new RegisterDescription(new List<UInt16>{0xC02F}, Constants.RegTypeFix114, "Сетевой вход 1 (канал 4)", "Сетевой вход 1 (канал 4)")},
            {32, new RegisterDescription(new List<UInt16>{0xC030}, Constants.RegTypeFix114, "Сетевой вход 2 (канал 5)", "Сетевой вход 2 (канал 5)")},
            {33, new RegisterDescription(new List<UInt16>{0xC031, 0xC032}, Constants.RegTypeSDword, "Обработанные данные входного канала 1 (%*100)", "Обработанные данные входного канала 1 (%*100)")},
            {34, new RegisterDescription(new List<UInt16>{0xC033, 0xC034}, Constants.RegTypeSDword, "Обработанные данные входного канала 2 (%*100)", "Обработанные данные входного канала 2 (%*100)")},
            {35, new RegisterDescription(new List<UInt16>{0xC035, 0xC036}, Constants.RegTypeSDword, "Обработанные данные входного канала 3 (%*100)", "Обработанные данные входного канала 3 (%*100)")},
            {36, new RegisterDescription(new List<UInt16>{0xC037, 0xC038}, Constants.RegTypeSDword, "Обработанные данные входного канала 4 (%*100)", "Обработанные данные входного канала 4 (%*100)")},
            {37, new RegisterDescription(new List<UInt16>{0xC039, 0xC03A}, Constants.RegTypeSDword, "Обработанные данные входного канала 5 (%*100)", "Обработанные данные входного канала 5 (%*100)")},
            {38, new RegisterDescription(new List<UInt16>{0xC03B, 0xC03C}, Constants.RegTypeSDword, "Задание алгоритма RIM Yzdn (%*100)", "Задание алгоритма RIM Yzdn (%*100))")},
            {39, new RegisterDescription(new List<UInt16>{0xC03D, 0xC03E}, Constants.RegTypeSDword, "Вход алгоритма RIM Xin (%*100)", "Вход алгоритма RIM Xin (%*100)")},
            {40, new RegisterDescription(new List<UInt16>{0xC03F}, Constants.RegTypeFix114, "Рассогласование алгоритма RIM Yeps (%*100)", "Рассогласование алгоритма RIM Yeps (%*100)")},
            {41, new RegisterDescription(new List<UInt16>{0xC040}, Constants.RegTypeFix114, "Выход алгоритма RIM Yout (%*100)", "Выход алгоритма RIM Yout (%*100)")}
        };

        #endregion

        /// <summary>
        /// Maps each type code to its register table. The values are the same dictionary objects
        /// held by the per-type fields above, not copies. Static field initializers run in textual
        /// order, so this field has to stay below all eight tables. If it were placed above them,
        /// it would be built while they are still null and would store null for every code. Its
        /// keys match the eight codes in PbrTypeCollection; any other byte has no table, and the
        /// indexer throws KeyNotFoundException for it.
        /// </summary>
        public static readonly Dictionary<Byte, Dictionary<UInt16, RegisterDescription>> PbrRegCollection = new Dictionary<Byte, Dictionary<UInt16, RegisterDescription>>()
        {
            { PbrType2i, Pbr2iRegCollection },
            { PbrType2imbd, Pbr2imbdRegCollection },
            { PbrType2imdt, Pbr2imdtRegCollection },
            { PbrType2ir, Pbr2irRegCollection },
            { PbrType3i, Pbr3iRegCollection },
            { PbrType3imbd, Pbr3imbdRegCollection },
            { PbrType3imdt, Pbr3imdtRegCollection },
            { PbrType3ir, Pbr3irRegCollection }
        };

        #endregion
    }
}
