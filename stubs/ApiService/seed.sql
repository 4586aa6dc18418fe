-- Seed data for runs of the agent with the stand-ins: load it after AlreTro/db/schema.sql on a
-- new database (the ids below are the ones a new database gives).
-- Corporation 1: its parameters point at the SGK stand-in's user (stubs/SgkService/appsettings.json)
-- and the e-signature token's PIN (stubs/certs.sh).
INSERT INTO "Corporation" ("Name") VALUES ('Örnek Ortak Sağlık Güvenlik Birimi');
INSERT INTO "Parameter" ("CorporationId", "ParameterTypeId", "Value") VALUES
  (1, 1, '11069032'), (1, 2, '10000000146'), (1, 3, '1100'), (1, 4, '0'),
  (1, 5, '10000000146'), (1, 6, 'sgk1234'), (1, 7, '1234'), (1, 8, 'true');
-- The agent's own account, as PrescriptionModule logs in with it; a doctor of corporation 1.
INSERT INTO "User" ("Name", "LastName", "Email", "Password", "CorporationId") VALUES ('Ayşe', 'Yılmaz', 'agent.user@mail.example', '<PASSWORD>', 1);
INSERT INTO "UserRole" ("UserId", "RoleId") VALUES (1, 3);
INSERT INTO "Gender" ("Name") VALUES ('Erkek'), ('Kadın');
INSERT INTO "Person" ("Name", "LastName", "IdentityNumber", "DateOfBirth", "GenderId", "CorporationId") VALUES ('Ali', 'Demir', 12345678950, '1980-03-07', 1, 1);
INSERT INTO "Drug" ("Name", "Barcode", "SGKCode", "PackingQuantity", "BoxUnitQuantity", "SingleDoseAmount", "DrugTypeId") VALUES ('PARASETAMOL 500 MG 20 TABLET', 8690000000001, 10001, 20, 20, 1, 1);
INSERT INTO "Diagnosis" ("Code", "Name") VALUES ('J06', 'Üst solunum yolu enfeksiyonu');
-- Prescription 1, waiting to be signed.
INSERT INTO "Prescription" ("CorporationId", "PersonId", "IdentityNumber", "PrescriptionDate", "ProtocolNumber", "ProvisionTypeId", "PrescriptionTypeId",
  "PrescriptionSubTypeId", "FacilityCode", "DoctorIdentityNumber", "DoctorName", "DoctorLastName", "DoctorMedicalBranchCode", "DoctorCertificateCode", "PrescriptionStatusId")
  VALUES (1, 1, 12345678950, CURRENT_DATE, '1', 1, 1, 1, 11069032, 10000000146, 'Ayşe', 'Yılmaz', 1100, 0, 1);
INSERT INTO "PrescriptionDrug" ("PrescriptionId", "DrugId", "Barcode", "Name", "Piece", "Dose1", "Dose2", "UsagePeriodUnitId", "UsagePeriod", "UsageId")
  VALUES (1, 1, 8690000000001, 'PARASETAMOL 500 MG 20 TABLET', 1, 2, 1, 3, 1, 0);
INSERT INTO "PrescriptionDiagnosis" ("PrescriptionId", "DiagnosisId") VALUES (1, 1);
