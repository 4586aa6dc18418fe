/*
 * Fills a FastReport examination form. It loads one examination's detail rows through
 * ExaminationBL, picks rows out by fixed ExaminationParameterId values and writes each into a
 * named report parameter, then adds the doctor's name and certificate lines from AccountBL.
 * Answers take three shapes: the chosen value's Name, free text copied as is or with a prefix or
 * unit, and yes/no pairs shown as an X in one of two cells. The Report passed in is changed in
 * place and then returned.
 */
using System;
using System.Linq;
using FastReport;

namespace SolveTec
{
    /// <summary>
    /// Holds no state of its own. Every call fetches fresh data from ExaminationBL and AccountBL
    /// and writes only into the Report it is given.
    /// </summary>
    public static class ReportBL
    {
        /// <summary>
        /// Returns the same Report it received. Most text parameters are set only when their detail
        /// row exists; the yes/no pairs and the four doctor fields are written on every call.
        /// </summary>
        public static Report FillReport(Report report, int examinationId, int userId)
        {
            // Each detail carries its parameter and its chosen value already attached, or null
            // where ExaminationBL found no row with that id.
            var examinationDetailData = ExaminationBL.GetExaminationDetailList(examinationId);

            // Every lookup below scans this one in-memory list. If an examination holds two rows
            // for the same parameter id, FirstOrDefault uses the first one in list order and
            // ignores the rest.
            var details = examinationDetailData.Items;

            // Markers for the yes/no checkboxes. Both branches of each pair write both cells, so
            // each pair ends with X in exactly one cell and an empty string in the other.
            var responseMarker = "X";
            var emptyMarker = string.Empty;

            // Parameters 1, 3 and 4 are answered by picking a stored value, so the form shows that
            // value's Name. The ?. operator passes null instead of throwing when the row has no
            // matching value attached.
            var question1 = details.FirstOrDefault(x => x.ExaminationParameterId == 1);
            if(question1 != null)
            {
                report.SetParameterValue("ParKonjanitalKronikHastalik", question1.ExaminationParameterValue?.Name);
            }

            var question2 = details.FirstOrDefault(x => x.ExaminationParameterId == 3);
            if (question2 != null)
            {
                report.SetParameterValue("ParTetanoz", question2.ExaminationParameterValue?.Name);
            }

            // When no detail row exists for parameter 4, ParHepatit is not set at all and keeps
            // whatever value the template or an earlier fill gave it.
            var question3 = details.FirstOrDefault(x => x.ExaminationParameterId == 4);
            if (question3 != null)
            {
                report.SetParameterValue("ParHepatit", question3.ExaminationParameterValue?.Name);
            }

            // Parameters 5 to 9 are free-text answers copied from ExaminationParameterValueText
            // unchanged; their chosen value id is not read.
            var question4 = details.FirstOrDefault(x => x.ExaminationParameterId == 5);
            if (question4 != null)
            {
                report.SetParameterValue("ParDiger", question4.ExaminationParameterValueText);
            }

            var question5 = details.FirstOrDefault(x => x.ExaminationParameterId == 6);
            if (question5 != null)
            {
                report.SetParameterValue("ParAnne", question5.ExaminationParameterValueText);
            }

            // A null or empty text is passed through as is; nothing trims or replaces it.
            var question6 = details.FirstOrDefault(x => x.ExaminationParameterId == 7);
            if (question6 != null)
            {
                report.SetParameterValue("ParBaba", question6.ExaminationParameterValueText);
            }

            var question7 = details.FirstOrDefault(x => x.ExaminationParameterId == 8);
            if (question7 != null)
            {
                report.SetParameterValue("ParKardes", question7.ExaminationParameterValueText);
            }

            var question8 = details.FirstOrDefault(x => x.ExaminationParameterId == 9);
            if (question8 != null)
            {
                report.SetParameterValue("ParCocuk", question8.ExaminationParameterValueText);
            }

            // Parameters 10 to 34 are yes/no questions keyed only on value id 1. For example, a
            // parameter 10 row with value id 1 gives Evet X and Hayir empty, while value id 2, any
            // other id or no row at all gives Evet empty and Hayir X.
            var question9 = details.FirstOrDefault(x => x.ExaminationParameterId == 10);
            // The null check comes first, so a missing row drops to the else branch instead of
            // throwing on the id access.
            if (question9 != null && question9.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParBalgamliOksurukEvet", responseMarker);
                report.SetParameterValue("ParBalgamliOksurukHayir", emptyMarker);
            }
            else
            {
                // Reached both for a recorded answer other than 1 and for an unanswered question,
                // so the printed form cannot tell those two apart.
                report.SetParameterValue("ParBalgamliOksurukEvet", emptyMarker);
                report.SetParameterValue("ParBalgamliOksurukHayir", responseMarker);
            }

            // Parameter 11 follows the same rule: value id 1 is the only value that marks Evet.
            var question10 = details.FirstOrDefault(x => x.ExaminationParameterId == 11);
            if (question10 != null && question10.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParNefesDarligiEvet", responseMarker);
                report.SetParameterValue("ParNefesDarligiHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParNefesDarligiEvet", emptyMarker);
                report.SetParameterValue("ParNefesDarligiHayir", responseMarker);
            }

            // Parameter 12: only the value id is compared; the value's Name text plays no part in
            // choosing the cell.
            var question11 = details.FirstOrDefault(x => x.ExaminationParameterId == 12);
            if (question11 != null && question11.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParGogusAgrisiEvet", responseMarker);
                report.SetParameterValue("ParGogusAgrisiHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParGogusAgrisiEvet", emptyMarker);
                report.SetParameterValue("ParGogusAgrisiHayir", responseMarker);
            }

            // Parameter 13 uses the same rule. Changing which value id counts as yes means editing
            // every block from parameter 10 through 34, since each one tests 1 separately.
            var question12 = details.FirstOrDefault(x => x.ExaminationParameterId == 13);
            if (question12 != null && question12.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParCarpintiEvet", responseMarker);
                report.SetParameterValue("ParCarpintiHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParCarpintiEvet", emptyMarker);
                report.SetParameterValue("ParCarpintiHayir", responseMarker);
            }

            // Parameter 14: because both cells are written in either branch, reusing the same
            // Report for another examination leaves no stale X from the earlier fill.
            var question13 = details.FirstOrDefault(x => x.ExaminationParameterId == 14);
            if (question13 != null && question13.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParSirtAgrisiEvet", responseMarker);
                report.SetParameterValue("ParSirtAgrisiHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParSirtAgrisiEvet", emptyMarker);
                report.SetParameterValue("ParSirtAgrisiHayir", responseMarker);
            }

            // Parameter 15: a missing row marks Hayir, so an unanswered question prints as a no.
            var question14 = details.FirstOrDefault(x => x.ExaminationParameterId == 15);
            if (question14 != null && question14.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParIshalVeKabizlikEvet", responseMarker);
                report.SetParameterValue("ParIshalVeKabizlikHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParIshalVeKabizlikEvet", emptyMarker);
                report.SetParameterValue("ParIshalVeKabizlikHayir", responseMarker);
            }

            // Parameter 16: a row with value id 3, like any id other than 1, still lands in Hayir.
            var question15 = details.FirstOrDefault(x => x.ExaminationParameterId == 16);
            if (question15 != null && question15.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParEklemdeAgriEvet", responseMarker);
                report.SetParameterValue("ParEklemdeAgriHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParEklemdeAgriEvet", emptyMarker);
                report.SetParameterValue("ParEklemdeAgriHayir", responseMarker);
            }

            // Parameter 17, same pair logic.
            var question16 = details.FirstOrDefault(x => x.ExaminationParameterId == 17);
            if (question16 != null && question16.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParKalpEvet", responseMarker);
                report.SetParameterValue("ParKalpHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParKalpEvet", emptyMarker);
                report.SetParameterValue("ParKalpHayir", responseMarker);
            }

            // Parameter 18, same pair logic and the same reading of a missing row as no.
            var question17 = details.FirstOrDefault(x => x.ExaminationParameterId == 18);
            if (question17 != null && question17.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParSekerEvet", responseMarker);
                report.SetParameterValue("ParSekerHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParSekerEvet", emptyMarker);
                report.SetParameterValue("ParSekerHayir", responseMarker);
            }

            // Parameter 19: Evet only for value id 1.
            var question18 = details.FirstOrDefault(x => x.ExaminationParameterId == 19);
            if (question18 != null && question18.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParBobrekEvet", responseMarker);
                report.SetParameterValue("ParBobrekHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParBobrekEvet", emptyMarker);
                report.SetParameterValue("ParBobrekHayir", responseMarker);
            }

            // Parameter 20, same pair logic.
            var question19 = details.FirstOrDefault(x => x.ExaminationParameterId == 20);
            if (question19 != null && question19.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParSarilikEvet", responseMarker);
                report.SetParameterValue("ParSarilikHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParSarilikEvet", emptyMarker);
                report.SetParameterValue("ParSarilikHayir", responseMarker);
            }

            // Parameter 21, same pair logic.
            var question20 = details.FirstOrDefault(x => x.ExaminationParameterId == 21);
            if (question20 != null && question20.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParMideEvet", responseMarker);
                report.SetParameterValue("ParMideHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParMideEvet", emptyMarker);
                report.SetParameterValue("ParMideHayir", responseMarker);
            }

            // Parameter 22: only value id 1 marks Evet.
            var question21 = details.FirstOrDefault(x => x.ExaminationParameterId == 22);
            if (question21 != null && question21.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParIsitmeEvet", responseMarker);
                report.SetParameterValue("ParIsitmeHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParIsitmeEvet", emptyMarker);
                report.SetParameterValue("ParIsitmeHayir", responseMarker);
            }

            // Parameter 23, same pair logic.
            var question22 = details.FirstOrDefault(x => x.ExaminationParameterId == 23);
            if (question22 != null && question22.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParGormeEvet", responseMarker);
                report.SetParameterValue("ParGormeHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParGormeEvet", emptyMarker);
                report.SetParameterValue("ParGormeHayir", responseMarker);
            }

            // Parameter 24, same pair logic.
            var question23 = details.FirstOrDefault(x => x.ExaminationParameterId == 24);
            if (question23 != null && question23.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParSinirEvet", responseMarker);
                report.SetParameterValue("ParSinirHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParSinirEvet", emptyMarker);
                report.SetParameterValue("ParSinirHayir", responseMarker);
            }

            // Parameter 25: a missing row marks Hayir.
            var question24 = details.FirstOrDefault(x => x.ExaminationParameterId == 25);
            if (question24 != null && question24.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParDeriEvet", responseMarker);
                report.SetParameterValue("ParDeriHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParDeriEvet", emptyMarker);
                report.SetParameterValue("ParDeriHayir", responseMarker);
            }

            // Parameter 26, same pair logic.
            var question25 = details.FirstOrDefault(x => x.ExaminationParameterId == 26);
            if (question25 != null && question25.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParBesinEvet", responseMarker);
                report.SetParameterValue("ParBesinHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParBesinEvet", emptyMarker);
                report.SetParameterValue("ParBesinHayir", responseMarker);
            }

            // Parameters 27 to 31 write their yes side into cells whose names end in EvetTani.
            // Only the X marker goes there; no further text is written into those cells.
            var question26 = details.FirstOrDefault(x => x.ExaminationParameterId == 27);
            if (question26 != null && question26.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParHastanedeYattiEvetTani", responseMarker);
                report.SetParameterValue("ParHastanedeYattiHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParHastanedeYattiEvetTani", emptyMarker);
                report.SetParameterValue("ParHastanedeYattiHayir", responseMarker);
            }

            // Parameter 28, same pair logic, with the yes cell named EvetTani.
            var question27 = details.FirstOrDefault(x => x.ExaminationParameterId == 28);
            if (question27 != null && question27.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParAmeliyatGecirdiEvetTani", responseMarker);
                report.SetParameterValue("ParAmeliyatGecirdiHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParAmeliyatGecirdiEvetTani", emptyMarker);
                report.SetParameterValue("ParAmeliyatGecirdiHayir", responseMarker);
            }

            // Parameter 29, same pair logic.
            var question28 = details.FirstOrDefault(x => x.ExaminationParameterId == 29);
            if (question28 != null && question28.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParIskazasiGecirdiEvetTani", responseMarker);
                report.SetParameterValue("ParIskazasiGecirdiHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParIskazasiGecirdiEvetTani", emptyMarker);
                report.SetParameterValue("ParIskazasiGecirdiHayir", responseMarker);
            }

            // Parameter 30, same pair logic.
            var question29 = details.FirstOrDefault(x => x.ExaminationParameterId == 30);
            if (question29 != null && question29.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParMeslekHastalikTeshisEvetTani", responseMarker);
                report.SetParameterValue("ParMeslekHastalikTeshisHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParMeslekHastalikTeshisEvetTani", emptyMarker);
                report.SetParameterValue("ParMeslekHastalikTeshisHayir", responseMarker);
            }

            // Parameter 31 is the last pair that uses an EvetTani cell.
            var question30 = details.FirstOrDefault(x => x.ExaminationParameterId == 31);
            if (question30 != null && question30.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParMaluliyetEvetTani", responseMarker);
                report.SetParameterValue("ParMaluliyetHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParMaluliyetEvetTani", emptyMarker);
                report.SetParameterValue("ParMaluliyetHayir", responseMarker);
            }

            // Parameter 32, back to plain Evet and Hayir cell names.
            var question31 = details.FirstOrDefault(x => x.ExaminationParameterId == 32);
            if (question31 != null && question31.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParSuanTedaviEvet", responseMarker);
                report.SetParameterValue("ParSuanTedaviHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParSuanTedaviEvet", emptyMarker);
                report.SetParameterValue("ParSuanTedaviHayir", responseMarker);
            }

            // Parameter 33, same pair logic.
            var question32 = details.FirstOrDefault(x => x.ExaminationParameterId == 33);
            if (question32 != null && question32.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParSiharaIciyorEvet", responseMarker);
                report.SetParameterValue("ParSiharaIciyorHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParSiharaIciyorEvet", emptyMarker);
                report.SetParameterValue("ParSiharaIciyorHayir", responseMarker);
            }

            // Parameter 34 is the last yes/no question.
            var question33 = details.FirstOrDefault(x => x.ExaminationParameterId == 34);
            if (question33 != null && question33.ExaminationParameterValueId == 1)
            {
                report.SetParameterValue("ParAlkolAliyorEvet", responseMarker);
                report.SetParameterValue("ParAlkolAliyorHayir", emptyMarker);
            }
            else
            {
                report.SetParameterValue("ParAlkolAliyorEvet", emptyMarker);
                report.SetParameterValue("ParAlkolAliyorHayir", responseMarker);
            }

            // Parameters 35 to 44 and parameter 59 are free-text findings copied verbatim. An
            // absent row leaves its parameter untouched.
            var question34 = details.FirstOrDefault(x => x.ExaminationParameterId == 35);
            if (question34 != null)
            {
                report.SetParameterValue("ParGoz", question34.ExaminationParameterValueText);
            }

            var question35 = details.FirstOrDefault(x => x.ExaminationParameterId == 36);
            if (question35 != null)
            {
                report.SetParameterValue("ParKulakBurunBogaz", question35.ExaminationParameterValueText);
            }

            var question36 = details.FirstOrDefault(x => x.ExaminationParameterId == 37);
            if (question36 != null)
            {
                report.SetParameterValue("ParDeri", question36.ExaminationParameterValueText);
            }

            var question37 = details.FirstOrDefault(x => x.ExaminationParameterId == 38);
            if (question37 != null)
            {
                report.SetParameterValue("ParKardiyovaskulerMuayene", question37.ExaminationParameterValueText);
            }

            // Parameter 39 is copied unchanged, the same as its neighbours.
            var question38 = details.FirstOrDefault(x => x.ExaminationParameterId == 39);
            if (question38 != null)
            {
                report.SetParameterValue("ParSolunumMuayene", question38.ExaminationParameterValueText);
            }

            var question39 = details.FirstOrDefault(x => x.ExaminationParameterId == 40);
            if (question39 != null)
            {
                report.SetParameterValue("ParSindirimMuayene", question39.ExaminationParameterValueText);
            }

            var question40 = details.FirstOrDefault(x => x.ExaminationParameterId == 41);
            if (question40 != null)
            {
                report.SetParameterValue("ParUrogenitaMuayene", question40.ExaminationParameterValueText);
            }

            var question41 = details.FirstOrDefault(x => x.ExaminationParameterId == 42);
            if (question41 != null)
            {
                report.SetParameterValue("ParKasaIskeletMuayene", question41.ExaminationParameterValueText);
            }

            var question42 = details.FirstOrDefault(x => x.ExaminationParameterId == 43);
            if (question42 != null)
            {
                report.SetParameterValue("ParNorolojikMuayene", question42.ExaminationParameterValueText);
            }

            var question43 = details.FirstOrDefault(x => x.ExaminationParameterId == 44);
            if (question43 != null)
            {
                report.SetParameterValue("ParPsikiyatrikMuayene", question43.ExaminationParameterValueText);
            }

            // Parameter 59 is read here, between 44 and 45, and fills ParFizikiMuayeneDiger. The
            // order of these lookups does not matter, because each one writes only its own
            // parameter.
            var question45 = details.FirstOrDefault(x => x.ExaminationParameterId == 59);
            if (question45 != null)
            {
                report.SetParameterValue("ParFizikiMuayeneDiger", question45.ExaminationParameterValueText);
            }

            // Parameter 45's text gets a unit appended: stored text 120/80 becomes 120/80 mm-Hg. A
            // null text yields just a space and the unit, because C# concatenation treats null as
            // empty.
            var question46 = details.FirstOrDefault(x => x.ExaminationParameterId == 45);
            if (question46 != null)
            {
                report.SetParameterValue("ParTA", question46.ExaminationParameterValueText + " mm-Hg");
            }

            // Parameter 46 gets the suffix dk.: stored text 72 prints as 72 dk., and a null text
            // again leaves only the suffix.
            var question47 = details.FirstOrDefault(x => x.ExaminationParameterId == 46);
            if (question47 != null)
            {
                report.SetParameterValue("ParNB", question47.ExaminationParameterValueText + " dk.");
            }

            // Parameters 47 to 49 are printed exactly as stored.
            var question48 = details.FirstOrDefault(x => x.ExaminationParameterId == 47);
            if (question48 != null)
            {
                report.SetParameterValue("ParBoy", question48.ExaminationParameterValueText);
            }

            var question49 = details.FirstOrDefault(x => x.ExaminationParameterId == 48);
            if (question49 != null)
            {
                report.SetParameterValue("ParKilo", question49.ExaminationParameterValueText);
            }

            // ParVucutKitleIndeks comes straight from parameter 49's text; it is not computed here
            // from parameters 47 and 48.
            var question50 = details.FirstOrDefault(x => x.ExaminationParameterId == 49);
            if (question50 != null)
            {
                report.SetParameterValue("ParVucutKitleIndeks", question50.ExaminationParameterValueText);
            }

            // Parameters 52 to 58 are result texts copied unchanged. Note that ids 50 and 51 are
            // handled separately at the end.
            var question51 = details.FirstOrDefault(x => x.ExaminationParameterId == 52);
            if (question51 != null)
            {
                report.SetParameterValue("ParKan", question51.ExaminationParameterValueText);
            }

            var question52 = details.FirstOrDefault(x => x.ExaminationParameterId == 53);
            if (question52 != null)
            {
                report.SetParameterValue("ParIdrar", question52.ExaminationParameterValueText);
            }

            var question53 = details.FirstOrDefault(x => x.ExaminationParameterId == 54);
            if (question53 != null)
            {
                report.SetParameterValue("ParRadyolojikAnalizler", question53.ExaminationParameterValueText);
            }

            var question54 = details.FirstOrDefault(x => x.ExaminationParameterId == 55);
            if (question54 != null)
            {
                report.SetParameterValue("ParOdyometri", question54.ExaminationParameterValueText);
            }

            // Parameter 56 fills ParSFT with its raw text.
            var question55 = details.FirstOrDefault(x => x.ExaminationParameterId == 56);
            if (question55 != null)
            {
                report.SetParameterValue("ParSFT", question55.ExaminationParameterValueText);
            }

            var question56 = details.FirstOrDefault(x => x.ExaminationParameterId == 57);
            if (question56 != null)
            {
                report.SetParameterValue("ParPsikolojikTestler", question56.ExaminationParameterValueText);
            }

            // Parameter 58 is the last of the copied result texts.
            var question57 = details.FirstOrDefault(x => x.ExaminationParameterId == 58);
            if (question57 != null)
            {
                report.SetParameterValue("ParLaboratuvarDiger", question57.ExaminationParameterValueText);
            }

            // Parameters 50 and 51 are numbered for the form: stored text ABC prints as 1 - ABC,
            // and parameter 51's text gets 2 - in front. A null text still prints the bare prefix.
            var question50KanAat1 = details.FirstOrDefault(x => x.ExaminationParameterId == 50);
            if (question50KanAat1 != null)
            {
                report.SetParameterValue("ParKanaat1", "1 - " + question50KanAat1.ExaminationParameterValueText);
            }
            var question51KanAat2 = details.FirstOrDefault(x => x.ExaminationParameterId == 51);
            if (question51KanAat2 != null)
            {
                report.SetParameterValue("ParKanaat2", "2 - " + question51KanAat2.ExaminationParameterValueText);
            }

            // Items.First throws when no user matches userId. It runs before the certificate
            // check, so a resolvable userId is needed even when no certificate exists.
            var user = AccountBL.GetUserById(userId).Items.First();
            // A null certificate is the only case treated as absent, and it decides whether any
            // doctor field gets content.
            var certificate = AccountBL.GetUserCertificateByUserId(userId);
            if(certificate != null)
            {
                // The doctor's name prints only when a certificate row exists; the name and
                // surname are joined with a single space.
                report.SetParameterValue("ParHekimAdSoyad", user.Name + " " + user.LastName);
                // Each line is a date in dd.MM.yyyy form, then two spaces, then the number. The
                // dots in the format string are literal characters, so the output does not follow
                // the culture's date separator.
                report.SetParameterValue("ParDiplomaTarihVeNo", certificate.CertificateDate.ToString("dd.MM.yyyy") + "  " + certificate.CertificateNumber);
                report.SetParameterValue("ParDiplomaTescilTarihVeNo", certificate.CertificateRegistrationDate.ToString("dd.MM.yyyy") + "  " + certificate.CertificateRegistrationNumber);
                report.SetParameterValue("ParIsyeriHekimBelgesiTarihVeNo", certificate.WorkplaceMedicalCertificateDate.ToString("dd.MM.yyyy") + "  " + certificate.WorkplaceMedicalCertificateNumber);
            }
            else
            {
                // All four doctor fields are blanked explicitly, so a Report reused for another
                // user does not keep an earlier doctor's details.
                report.SetParameterValue("ParHekimAdSoyad", String.Empty);
                report.SetParameterValue("ParDiplomaTarihVeNo", String.Empty);
                report.SetParameterValue("ParDiplomaTescilTarihVeNo", String.Empty);
                report.SetParameterValue("ParIsyeriHekimBelgesiTarihVeNo", String.Empty);
            }

            // The returned object is the argument itself, already filled, so callers may use
            // either reference.
            return report;
        }
    }
}
