/*
 * Checks the program's database-backed helpers against a fresh test database in each test. The
 * areas covered are holiday and working-day arithmetic, number and folio checks for deeds,
 * permissions, word lookups and the conversion of shares to fractions. Each test opens a
 * BaseDePrueba, whose constructor points Program.Variables.WBaseMG at a new server, then seeds
 * rows through its Sql method and calls Varias or ControlPartes, which read that same connection
 * string. Message boxes raised by the checks are answered by steps queued with Pantalla.Responder
 * before the call, and their caption and text land in Pantalla.Mensajes, which the tests clear and
 * compare.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PririLio.Clases;
using Xunit;

namespace PririLio.Tests
{
    public class DatosTests
    {
        [Fact]
        public void DiasHabilesYFeriados()
        {
            using (var db = new BaseDePrueba())
            {
                // Three holidays in one month: one falls on a Tuesday, one on a Friday and the
                // last on the Saturday right after it, so weekday and weekend cases are both
                // covered.
                db.Sql("INSERT INTO FERIADOS(FECHA, DESCRIPCION) VALUES ('20261208', 'Inmaculada Concepción')");
                db.Sql("INSERT INTO FERIADOS(FECHA, DESCRIPCION) VALUES ('20261225', 'Navidad')");
                db.Sql("INSERT INTO FERIADOS(FECHA, DESCRIPCION) VALUES ('20261226', 'Sábado')");

                // Expects 2, not 3: the holiday row that falls on a Saturday is not counted among
                // the month's days off.
                Assert.Equal(2, Varias.LibresEntre(new DateTime(2026, 12, 1), new DateTime(2026, 12, 31)));
                Assert.True(Varias.EsFeriado(new DateTime(2026, 12, 8)));
                Assert.False(Varias.EsFeriado(new DateTime(2026, 12, 9)));
                // From a Monday, three working days skip the Tuesday holiday and count Wednesday,
                // Thursday and Friday, ending on the Friday; the next check counts the same in a
                // week with no holiday and ends on the Thursday.
                Assert.Equal(new DateTime(2026, 12, 11), Varias.DateAgregarLaborales(3, new DateTime(2026, 12, 7)));
                Assert.Equal(new DateTime(2026, 12, 17), Varias.DateAgregarLaborales(3, new DateTime(2026, 12, 14)));
                // From the holiday Saturday the date steps back over itself and the Friday holiday
                // to the Thursday; the Tuesday holiday steps back to its Monday, and an ordinary
                // Wednesday is returned unchanged.
                Assert.Equal(new DateTime(2026, 12, 24), Varias.DateRestarSabadosDomingosyFeriados(new DateTime(2026, 12, 26)));
                Assert.Equal(new DateTime(2026, 12, 7), Varias.DateRestarSabadosDomingosyFeriados(new DateTime(2026, 12, 8)));
                Assert.Equal(new DateTime(2026, 12, 9), Varias.DateRestarSabadosDomingosyFeriados(new DateTime(2026, 12, 9)));

                // A holiday Monday and Tuesday in another month; DateRestarLaborales takes a
                // negative count of working days to go back.
                db.Sql("INSERT INTO FERIADOS(FECHA, DESCRIPCION) VALUES ('20240708', 'Puente')");
                db.Sql("INSERT INTO FERIADOS(FECHA, DESCRIPCION) VALUES ('20240709', 'Independencia')");
                // One day back from a Tuesday is the Monday; three back from a Friday count
                // Thursday and Wednesday, skip the two holidays and the weekend, and land on the
                // Friday before, while one back is just the Thursday.
                Assert.Equal(new DateTime(2024, 7, 15), Varias.DateRestarLaborales(-1, new DateTime(2024, 7, 16)));
                Assert.Equal(new DateTime(2024, 7, 5), Varias.DateRestarLaborales(-3, new DateTime(2024, 7, 12)));
                Assert.Equal(new DateTime(2024, 7, 11), Varias.DateRestarLaborales(-1, new DateTime(2024, 7, 12)));

                // each holiday check gives its connection back to the pool
                Program.Variables.WBaseMG += ";Max Pool Size=2;Connect Timeout=2";
                // With at most two pooled connections and a two-second connect timeout, a third or
                // fourth call would wait for a free connection and fail if earlier calls still
                // held theirs, so four calls in a row must all succeed.
                for (int i = 0; i < 4; i++) Assert.Equal(new DateTime(2026, 12, 7), Varias.DateRestarSabadosDomingosyFeriados(new DateTime(2026, 12, 8)));
            }
        }

        /// <summary>
        /// Seeds two deeds with consecutive numbers and rising folios and dates; deed 2 has user 7
        /// and deed 1 has user 0, which the permissions test relies on.
        /// </summary>
        static void Escrituras(BaseDePrueba db)
        {
            db.Sql("INSERT INTO ASUNTOS(C_ASUNTO, ENCAB, CARPETA, NUMERO, FOLIO, FECHA, BAJA, C_USUARIO) VALUES (1, 'Pérez a García', 100, 10, 30, '20260302', 0, 0)");
            db.Sql("INSERT INTO ASUNTOS(C_ASUNTO, ENCAB, CARPETA, NUMERO, FOLIO, FECHA, BAJA, C_USUARIO) VALUES (2, 'Gómez a López', 101, 11, 35, '20260310', 0, 7)");
        }

        [Fact]
        public void ValidarEscrituraAceptaLaCorrelativaYRechazaRepetidas()
        {
            using (var db = new BaseDePrueba())
            {
                Escrituras(db);
                // Mensajes is static and shared by every test, so it is emptied before the checks
                // that expect no message box.
                Pantalla.Mensajes.Clear();
                // A number one past the highest with a folio above the last passes; repeating deed
                // 2's own number and folio passes when the last argument is that deed's code, so a
                // deed isn't taken as clashing with itself.
                Assert.True(Varias.Validar_Escritura(new DateTime(2026, 3, 15), 12, 40, 0));
                Assert.True(Varias.Validar_Escritura(new DateTime(2026, 3, 10), 11, 35, 2));
                Assert.Empty(Pantalla.Mensajes);

                // Two boxes are expected, one per failing call, each closed with OK: number 11 is
                // already deed 2's, then folio 33 is below the last used folio 35.
                Pantalla.Responder(Pantalla.Cerrar(), Pantalla.Cerrar());
                Assert.False(Varias.Validar_Escritura(new DateTime(2026, 3, 15), 11, 40, 0));
                Assert.False(Varias.Validar_Escritura(new DateTime(2026, 3, 15), 12, 33, 0));
                Assert.Equal(new[]
                {
                    "Error N° de Escritura: El número de escritura pertenece a Gómez a López del Asunto N° 2",
                    "Error N° de Folio: El último folio utilizado es mayor al ingresado"
                }, Pantalla.Mensajes);

                // Three older deeds numbered 2, 4 and 7 with folios 5, 10 and 28, so a number
                // between existing ones has neighbours whose folios bound it.
                db.Sql("INSERT INTO ASUNTOS(C_ASUNTO, ENCAB, NUMERO, FOLIO, FECHA, BAJA) VALUES (3, 'A', 2, 5, '20240304', 0)");
                db.Sql("INSERT INTO ASUNTOS(C_ASUNTO, ENCAB, NUMERO, FOLIO, FECHA, BAJA) VALUES (4, 'B', 4, 10, '20240311', 0)");
                db.Sql("INSERT INTO ASUNTOS(C_ASUNTO, ENCAB, NUMERO, FOLIO, FECHA, BAJA) VALUES (5, 'C', 7, 28, '20240325', 0)");
                Pantalla.Responder(Pantalla.Cerrar());
                // Number 3 sits between deeds 2 and 4, so its folio must lie from 5 to 10: 11 is
                // refused with one box, while 7 is accepted and adds none, leaving the count at 3.
                Assert.False(Varias.Validar_Escritura(new DateTime(2024, 3, 8), 3, 11, 0));
                Assert.Equal("Error N° de Folio: Número de folio debe estar entre 5 - 10", Pantalla.Mensajes.Last());
                Assert.True(Varias.Validar_Escritura(new DateTime(2024, 3, 8), 3, 7, 0));
                Assert.Equal(3, Pantalla.Mensajes.Count);
            }
        }

        [Fact]
        public void AsuntoNuevoControlaCarpetaYEscrituraRepetidas()
        {
            using (var db = new BaseDePrueba())
            {
                Escrituras(db);
                Pantalla.Mensajes.Clear();
                // Folder 0 with a new number and folio raises no box and passes.
                Assert.True(Varias.Control_Asuntos_Nuevo(0, 12, 40, new DateTime(2026, 3, 15)));

                // Three answers in order: Yes to the first call's folder question, OK to its box
                // about number and folio, and No to the second call's folder question.
                Pantalla.Responder(Pantalla.Cerrar(DialogResult.Yes), Pantalla.Cerrar(), Pantalla.Cerrar(DialogResult.No));
                // Folder 100 and number 10 with folio 30 all belong to deed 1: after Yes the check
                // goes on and refuses the repeated deed; folder 101 belongs to deed 2, and
                // answering No makes the call return false with no further box.
                Assert.False(Varias.Control_Asuntos_Nuevo(100, 10, 30, new DateTime(2026, 3, 2)));
                Assert.False(Varias.Control_Asuntos_Nuevo(101, 0, 0, new DateTime(2026, 3, 2)));
                Assert.Equal(3, Pantalla.Mensajes.Count);
                Assert.Contains("La CARPETA N° 100 pertence a:" + Environment.NewLine + "Pérez a García del ASUNTO N° 1", Pantalla.Mensajes[0]);
                Assert.EndsWith("El N° de escritura y folio pertenece al Asunto N° 1", Pantalla.Mensajes[1]);
                Assert.Contains("Gómez a López del ASUNTO N° 2", Pantalla.Mensajes[2]);
            }
        }

        [Fact]
        public void PermisosMensajesDiccionarioYUsuarios()
        {
            using (var db = new BaseDePrueba())
            {
                Escrituras(db);
                // User 1 has profile 2 and only profile 2 holds program 5, so the permission is
                // granted through the user's profile.
                db.Sql("INSERT INTO USUARIOS(C_USUARIO, C_PERFIL, APYNOM) VALUES (1, 2, 'Ana Notaria')");
                db.Sql("INSERT INTO USUARIOS(C_USUARIO, C_PERFIL, APYNOM) VALUES (7, 3, 'Beto Escribiente')");
                db.Sql("INSERT INTO PERMISOS(C_PERFIL, C_PROGRAMA) VALUES (2, 5)");
                db.Sql("INSERT INTO T_OPECIONES_MENSAJES(C_OPCION_MENSAJE) VALUES (3)");
                db.Sql("INSERT INTO DICCIONARIO(CLAVE, PALABRA, NUMERO, ENTEROS, DECIMALES) VALUES ('PRECIO', 'precio de venta', 1, 'pesos', 'centavos')");

                Assert.True(Varias.Permiso(1, 5));
                Assert.False(Varias.Permiso(1, 6));
                Assert.True(Varias.MensajesOpcion(3));
                Assert.False(Varias.MensajesOpcion(4));
                // The lookup ignores case and turns NUMERO 1 into true; for an unknown key it
                // returns the key itself with false and empty strings.
                Assert.Equal(Tuple.Create("precio de venta", true, "pesos", "centavos"), Varias.Palabras("PRECIO"));
                Assert.Equal(Tuple.Create("precio de venta", true, "pesos", "centavos"), Varias.Palabras("precio"));
                Assert.Equal(Tuple.Create("OTRA", false, "", ""), Varias.Palabras("OTRA"));
                Assert.Equal("Beto Escribiente", Varias.Asunto_Usuario(7));

                // Deed 2 already has user 7, which is returned; deed 1 has user 0, so the call
                // returns 0, and afterwards the row holds user 1 and an entry date.
                Assert.Equal(7, Varias.Control_Asunto_Usuario(2));
                Assert.Equal(0, Varias.Control_Asunto_Usuario(1));
                Assert.Equal(1, Convert.ToInt32(db.Valor("SELECT C_USUARIO FROM ASUNTOS WHERE C_ASUNTO = 1")));
                Assert.NotNull(db.Valor("SELECT F_INGRESO_ASUNTO FROM ASUNTOS WHERE C_ASUNTO = 1"));

                // A ComboBox outside any form has no BindingContext, and without one a DataSource
                // binding leaves Items empty; Cargo_Combo must fill both the items and the
                // autocomplete list.
                var combo = new ComboBox { BindingContext = new BindingContext() };
                Varias.Cargo_Combo(combo, "SELECT C_USUARIO AS C_ID, APYNOM AS DESCRIPCION FROM USUARIOS ORDER BY APYNOM", "USUARIOS");
                Assert.Equal(2, combo.Items.Count);
                Assert.Contains("Beto Escribiente", combo.AutoCompleteCustomSource.Cast<string>());
            }
        }

        [Fact]
        public void PorcentajesDeLasPartesPasanAFraccionesDeDenominadorComun()
        {
            using (var db = new BaseDePrueba())
            {
                // On a fresh database these parts get ids 1 to 3; 50, 25 and 25 percent come out
                // over the common denominator 4.
                db.Sql("INSERT INTO PARTES(C_ASUNTO, PORCENTAJE) VALUES (4, 50)");
                db.Sql("INSERT INTO PARTES(C_ASUNTO, PORCENTAJE) VALUES (4, 25)");
                db.Sql("INSERT INTO PARTES(C_ASUNTO, PORCENTAJE) VALUES (4, 25)");
                // Reads a part's numerator and denominator with two separate queries and joins
                // them as text.
                Func<int, string> Fraccion = parte =>
                    db.Valor("SELECT NUMERADOR FROM PARTES WHERE ID_PARTE = " + parte) + "/" + db.Valor("SELECT DENOMINADOR FROM PARTES WHERE ID_PARTE = " + parte);
                ControlPartes.Control_Porcentaje(4);
                for (int parte = 1; parte <= 3; parte++)
                    Assert.Equal(parte == 1 ? "2/4" : "1/4", Fraccion(parte));

                // Two parts whose percentages have two decimals both come out over the same
                // denominator; 2091/170000 is 123/10000 scaled by 17.
                db.Sql("INSERT INTO PARTES(C_ASUNTO, PORCENTAJE) VALUES (5, 1.23)");
                db.Sql("INSERT INTO PARTES(C_ASUNTO, PORCENTAJE) VALUES (5, 98.77)");
                ControlPartes.Control_Porcentaje(5);
                Assert.Equal("2091/170000 165000/170000", Fraccion(4) + " " + Fraccion(5));
            }
        }
    }
}
