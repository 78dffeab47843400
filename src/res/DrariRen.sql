-- Schema and first-run rows of the bundled database template. The build runs this through
-- sqlite3 into <output>/res/DrariRen100.db; the digits in that name are the template's version,
-- which FormMain.InitialSQL compares with the digits of the local copy's path.

-- One row per recorded question. WQImportance and WQMastery hold the rating times two.
CREATE TABLE WQ (
    WQID INTEGER PRIMARY KEY AUTOINCREMENT,
    User TEXT,
    Grade TEXT,
    Subject TEXT,
    WQPic TEXT,
    CreateDate TEXT,
    CreateTime TEXT,
    PicTag TEXT,
    WQSource TEXT,
    WQTopic TEXT,
    WQReason TEXT,
    WQImportance INTEGER,
    WQMastery INTEGER,
    WQType TEXT,
    WQKind TEXT
);

CREATE TABLE WQAttach (
    ATTID INTEGER PRIMARY KEY,
    AttachName TEXT,
    AttachPic TEXT,
    CreateDate TEXT,
    WQID INTEGER
);

CREATE TABLE WQAnswer (
    ANSID INTEGER PRIMARY KEY,
    AnswerName TEXT,
    AnswerPic TEXT,
    AnswerText TEXT,
    CreateDate TEXT,
    WQID INTEGER
);

CREATE TABLE WQConcept (
    CONID INTEGER PRIMARY KEY,
    ConceptName TEXT,
    ConceptPic TEXT,
    ConceptText TEXT,
    CreateDate TEXT,
    WQID INTEGER
);

CREATE TABLE WQSimilar (
    SIMID INTEGER PRIMARY KEY,
    SimilarName TEXT,
    SimilarWQID INTEGER,
    CreateDate TEXT,
    WQID INTEGER
);

CREATE TABLE WQReview (
    REVID INTEGER PRIMARY KEY,
    ReviewName TEXT,
    ReviewImportance INTEGER,
    ReviewMastery INTEGER,
    CreateDate TEXT,
    WQID INTEGER
);

-- Grades and subjects per nation ("China" or "Taiwan", FormMain.fCurrNation). A topic is found
-- by grade and subject alone, so grade names differ between the nations.
CREATE TABLE SubjectTab (
    SubjectID INTEGER PRIMARY KEY,
    Nation TEXT,
    Grade TEXT,
    Subject TEXT
);

CREATE TABLE ConceptTab (
    SubjectID INTEGER,
    Topic TEXT,
    Concept TEXT,
    ConceptPic TEXT,
    ConceptText TEXT
);

CREATE TABLE KindTab (
    Name TEXT
);

CREATE TABLE ReasonTab (
    Name TEXT
);

INSERT INTO SubjectTab (SubjectID, Nation, Grade, Subject) VALUES
    (1, 'China', 'Junior 1', 'Mathematics'),
    (2, 'China', 'Junior 1', 'English'),
    (3, 'China', 'Junior 2', 'Mathematics'),
    (4, 'China', 'Junior 2', 'English'),
    (5, 'Taiwan', 'Grade 7', 'Mathematics'),
    (6, 'Taiwan', 'Grade 7', 'English'),
    (7, 'Taiwan', 'Grade 8', 'Mathematics'),
    (8, 'Taiwan', 'Grade 8', 'English');

INSERT INTO ConceptTab (SubjectID, Topic, Concept, ConceptPic, ConceptText) VALUES
    (1, 'Rational Numbers', 'Number line', '', 'Every rational number has one point on the number line.'),
    (1, 'Rational Numbers', 'Absolute value', '', 'The distance of a number from zero.'),
    (1, 'Linear Equations', 'Solving for x', '', 'Do the same operation on both sides.'),
    (2, 'Present Tense', 'Third person -s', '', 'He, she and it take a verb ending in -s.'),
    (2, 'Plural Nouns', 'Irregular plurals', '', 'Child becomes children, mouse becomes mice.'),
    (3, 'Congruent Triangles', 'SAS rule', '', 'Two sides and the angle between them match.'),
    (3, 'Pythagorean Theorem', 'Right triangles', '', 'a squared plus b squared equals c squared.'),
    (4, 'Past Tense', 'Irregular verbs', '', 'Go becomes went, see becomes saw.'),
    (5, 'Integers', 'Adding negative numbers', '', 'Adding a negative number moves left on the number line.'),
    (5, 'Algebraic Expressions', 'Like terms', '', 'Only terms with the same variable part can be combined.'),
    (6, 'Simple Sentences', 'Subject and verb', '', 'Every sentence needs a subject and a verb.'),
    (7, 'Square Roots', 'Simplifying roots', '', 'Take square factors out of the root.'),
    (7, 'Factorization', 'Common factors', '', 'Take out the factor that every term shares.'),
    (8, 'Comparatives', 'Adjective -er', '', 'Short adjectives add -er to compare two things.');

INSERT INTO KindTab (Name) VALUES
    ('Single Choice'),
    ('Multiple Choice'),
    ('Fill in the Blank'),
    ('Short Answer'),
    ('Calculation'),
    ('Word Problem');

INSERT INTO ReasonTab (Name) VALUES
    ('Careless Mistake'),
    ('Misread the Question'),
    ('Concept Not Clear'),
    ('Calculation Error'),
    ('Did Not Know How');
