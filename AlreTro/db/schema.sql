-- Schema of the AlreTro entities (one table per entity class) and the seed rows of the lookup
-- tables whose ids the business logic casts its enums to.
CREATE TABLE "ActiveIngredient" ("Id" serial PRIMARY KEY, "Code" text, "Name" text, "ContentAmount" text, "Formula" text, "ActiveIngredientTypeId" integer);
CREATE TABLE "BloodGroup" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "Corporation" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "DangerClass" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "DescriptionType" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "Diagnosis" ("Id" serial PRIMARY KEY, "Code" text, "Name" text);
CREATE TABLE "Drug" ("Id" serial PRIMARY KEY, "Name" text, "Barcode" bigint, "SGKCode" integer, "PackingQuantity" numeric, "BoxUnitQuantity" numeric, "SingleDoseAmount" numeric, "DrugTypeId" integer);
CREATE TABLE "DrugType" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "EducationalStatus" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "Event" ("Id" serial PRIMARY KEY, "CorporationId" integer, "UserId" integer, "WorkplaceId" integer, "PersonId" integer, "StartDate" timestamp, "EndDate" timestamp, "Description" text);
CREATE TABLE "Examination" ("Id" serial PRIMARY KEY, "CorporationId" integer, "PersonId" integer, "WorkplaceId" integer, "Date" timestamp);
CREATE TABLE "ExaminationDetail" ("Id" serial PRIMARY KEY, "ExaminationId" integer, "ExaminationParameterId" integer, "ExaminationParameterValueId" integer, "ExaminationParameterValueText" text);
CREATE TABLE "ExaminationParameter" ("Id" serial PRIMARY KEY, "Name" text, "ExaminationParameterGroupId" integer, "ExaminationParameterTypeId" integer);
CREATE TABLE "ExaminationParameterGroup" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "ExaminationParameterType" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "ExaminationParameterValue" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "Gender" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "Job" ("Id" serial PRIMARY KEY, "Name" text, "ParentJobId" integer, "SkrsCode" integer, "IskurCode" integer);
CREATE TABLE "MedicalBranch" ("Id" serial PRIMARY KEY, "Code" text, "Name" text);
CREATE TABLE "MeritalStatus" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "Parameter" ("Id" serial PRIMARY KEY, "CorporationId" integer, "ParameterTypeId" integer, "Value" text);
CREATE TABLE "ParameterType" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "Person" ("Id" serial PRIMARY KEY, "Name" text, "LastName" text, "IdentityNumber" bigint, "DateOfBirth" timestamp, "PlaceOfBirth" text, "GenderId" integer, "BloodGroupId" integer, "MeritalStatusId" integer, "EducationalStatusId" integer, "NumberOfChildren" integer, "JobId" integer, "Tel" text, "CorporationId" integer, "WorkplaceId" integer);
CREATE TABLE "Prescription" ("Id" serial PRIMARY KEY, "CorporationId" integer, "PersonId" integer, "IdentityNumber" bigint, "PrescriptionDate" timestamp, "ProtocolNumber" text, "PrescriptionNumber" text, "ProvisionTypeId" integer, "PrescriptionTypeId" integer, "PrescriptionSubTypeId" integer, "TrackingNumber" text, "FacilityCode" integer, "SerialNumber" text, "DoctorIdentityNumber" bigint, "DoctorName" text, "DoctorLastName" text, "DoctorMedicalBranchCode" integer, "DoctorCertificateCode" integer, "PrescriptionStatusId" integer, "SgkCode" text, "SgkMessage" text);
CREATE TABLE "PrescriptionDescription" ("Id" serial PRIMARY KEY, "PrescriptionId" integer, "PrescriptionDrugId" integer, "DescriptionTypeId" integer, "Description" text);
CREATE TABLE "PrescriptionDiagnosis" ("Id" serial PRIMARY KEY, "PrescriptionId" integer, "DiagnosisId" integer);
CREATE TABLE "PrescriptionDrug" ("Id" serial PRIMARY KEY, "PrescriptionId" integer, "DrugId" integer, "Barcode" bigint, "Name" text, "Piece" integer, "Dose1" integer, "Dose2" numeric, "UsagePeriodUnitId" integer, "UsagePeriod" integer, "UsageId" integer, "UnderRefund" text);
CREATE TABLE "PrescriptionSignature" ("Id" serial PRIMARY KEY, "PrescriptionId" integer, "Signature" text, "SignedXml" text);
CREATE TABLE "PrescriptionStatus" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "PrescriptionSubType" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "PrescriptionType" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "Protocol" ("Id" serial PRIMARY KEY, "CorporationId" integer, "Year" integer, "ProtocolNumber" integer);
CREATE TABLE "ProvisionType" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "Role" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "Usage" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "UsagePeriodUnit" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "User" ("Id" serial PRIMARY KEY, "Name" text, "LastName" text, "Email" text, "Password" text, "CorporationId" integer);
CREATE TABLE "UserCertificate" ("Id" serial PRIMARY KEY, "UserId" integer, "CertificateDate" timestamp, "CertificateNumber" text, "CertificateRegistrationDate" timestamp, "CertificateRegistrationNumber" text, "WorkplaceMedicalCertificateDate" timestamp, "WorkplaceMedicalCertificateNumber" text);
CREATE TABLE "UserRole" ("Id" serial PRIMARY KEY, "UserId" integer, "RoleId" integer);
CREATE TABLE "Workplace" ("Id" serial PRIMARY KEY, "Name" text, "SgkNumber" text, "Tel" text, "Fax" text, "Email" text, "Address" text, "CorporationId" integer, "DangerClassId" integer);

-- Seed rows: on a new database the serial ids follow the order below (1, 2, ...), which is what
-- ParameterTypeEnum, PrescriptionStatusEnum (and ElleZa's EPrescriptionStatus), PrescriptionTypeEnum,
-- PrescriptionSubTypeEnum and ProvisionTypeEnum hold.
INSERT INTO "ParameterType" ("Name") VALUES ('Tesis Kodu'), ('Doktor TC Kimlik No'), ('Doktor Branş Kodu'), ('Doktor Sertifika Kodu'), ('Kullanıcı Adı'), ('Şifre'), ('Pin Kodu'), ('Test Ortamı');
INSERT INTO "PrescriptionStatus" ("Name") VALUES ('İmza Bekliyor'), ('İmzalandı'), ('SGK''ya Gönderildi'), ('İlaçlandı');
INSERT INTO "PrescriptionType" ("Name") VALUES ('İlaç');
INSERT INTO "PrescriptionSubType" ("Name") VALUES ('Normal');
INSERT INTO "ProvisionType" ("Name") VALUES ('İlk');
INSERT INTO "Role" ("Name") VALUES ('Administrator'), ('Seller'), ('Doctor');
