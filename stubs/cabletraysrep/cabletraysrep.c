/* Заменитель cabletraysrep.dll, родной библиотеки отчёта расширения: ShowReport печатает отчёт из базы на консоль. */
#include <stdio.h>
#include <sqlite3.h>

/* Та же база, что открывает расширение: под Mono CommonApplicationData — это /usr/share */
static const char *DbPath = "/usr/share\\VALVANIA\\CableTrays\\cabletrays.db";

/* Отчёт «Кабельные лотки и крепления»: строки TbTraysInProject, сложенные по коду */
void ShowReport(void)
{
    sqlite3 *db;
    sqlite3_stmt *stmt;
    const char *sql =
        "SELECT CODE, MOUNTINGPITCH, SUM(QUANTITY), SUM(CURRENTQUANTITY), PROJECTGUID FROM TbTraysInProject "
        "GROUP BY PROJECTGUID, CODE, MOUNTINGPITCH ORDER BY PROJECTGUID, CODE";

    if (sqlite3_open_v2(DbPath, &db, SQLITE_OPEN_READONLY, NULL) != SQLITE_OK
        || sqlite3_prepare_v2(db, sql, -1, &stmt, NULL) != SQLITE_OK)
    {
        printf("Отчёт: не удалось прочитать базу %s: %s\n", DbPath, sqlite3_errmsg(db));
        sqlite3_close(db);
        fflush(stdout);
        return;
    }

    printf("Кабельные лотки и крепления\n");
    printf("Код\tШаг крепления\tКоличество\tТекущее количество\tПроект\n");
    while (sqlite3_step(stmt) == SQLITE_ROW)
    {
        printf("%s\t%.2f\t%lld\t%.3f\t%s\n",
               (const char *)sqlite3_column_text(stmt, 0),
               sqlite3_column_double(stmt, 1),
               sqlite3_column_int64(stmt, 2),
               sqlite3_column_double(stmt, 3),
               (const char *)sqlite3_column_text(stmt, 4));
    }
    sqlite3_finalize(stmt);
    sqlite3_close(db);
    fflush(stdout);
}
